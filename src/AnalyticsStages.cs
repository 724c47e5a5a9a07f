public enum A_TutorialStage { None, Jump, Skid, Left, Right }

public enum A_LegalStage { Disclaimer, EULA, PrivacyPolicy, TermsConditions }

public enum A_ShopStages { }

public enum A_HomeTap { WatchVideo }

public enum A_BossFightStatus { Success }
