/// <summary> The clothes store's shirts, pants and shoes: the mesh, the colour (material) and the id that prices it </summary>
public enum _Shirts
{
    Default_Shirt,
    Half_Shirt,
    T_Shirt,
    Jacket,
    Banyan,
    Tradtional_Shirt
}

public enum _ShirtColor
{
    Default_Shirt_1,
    Default_Shirt_2,
    Default_Shirt_3,
    Half_Shirt_1,
    Half_Shirt_3,
    T_Shirt_2,
    T_Shirt_3,
    Jacket_1,
    Jacket_2,
    Jacket_3,
    Banyan_3,
    Shirt_1,
    Shirt_2
}

public enum _ShirtID { ID1, ID2, ID3, ID4, ID5, ID6, ID7, ID8, ID9, ID10, ID11, ID12, ID13 }

public enum _Pants
{
    Default_Pant,
    Traditional_Pant,
    Three_Forth,
    Half_Pant,
    Nappy
}

public enum _PantColor
{
    Default_Pant_1,
    Default_Pant_2,
    Default_Pant_3,
    TraditionaPant_1,
    Three_Forth_1,
    Three_Forth_2,
    Three_Forth_3,
    Half_Pant_1,
    Half_Pant_2,
    Nappy_1,
    Nappy_2
}

public enum _PantID { ID1, ID2, ID3, ID4, ID5, ID6, ID7, ID8, ID9 }

public enum _ShoeColor
{
    Default_Shoes,
    Shoes_1,
    Shoes_2,
    Shoes_3
}

public enum _ShoeID { ID1, ID2, ID3, ID4 }
