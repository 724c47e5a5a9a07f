public enum LanguageSelectionType
{
    English,
    Arabic
}
