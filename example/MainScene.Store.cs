using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

// The clothes store in MainScene_UI_No_Turns: the preview character with its shirts, pants and shoes, a grid of tiles
// for each (named by the item's description), the category buttons with their tags, the total and the buy button (a
// store button that buys the worn clothes). The menu's ClothsStore_btn opens it; Back_btn leaves it in the outfit it
// opened with (or last bought). Play dresses the runner (GameCostume).
public static partial class Scenes
{
    static readonly string[] ShirtNames = { "Default_Shirt_Blue", "Default_Shirt_Yellow", "Default_Shirt_red", "Half_Shirt_Blue", "Half_Shirt_Yellow_White", "T_Shirt_Orange_White", "T_Shirt_Blue_White_Checks", "Jacket_Orange", "Jacket_Blue_Jeans", "Jacket_Blue", "Banian_Blue", "TraditionalShirt_Green", "TraditionalShirt_Blue" };
    static readonly _Shirts[] ShirtMeshes = { _Shirts.Default_Shirt, _Shirts.Default_Shirt, _Shirts.Default_Shirt, _Shirts.Half_Shirt, _Shirts.Half_Shirt, _Shirts.T_Shirt, _Shirts.T_Shirt, _Shirts.Jacket, _Shirts.Jacket, _Shirts.Jacket, _Shirts.Banyan, _Shirts.Tradtional_Shirt, _Shirts.Tradtional_Shirt };
    static readonly string[] PantNames = { "Default_Pant_DarkBlue", "Default_Pant_Green", "Default_Pant_LightBlue", "Full_Pant_Green", "ThreeFourth_Blue_Jeans", "ThreeFourth_Green", "ThreeFourth_Cream", "HalfPant_Red", "HalfPant_Yellow", "Nappy_1", "Nappy_2" };
    static readonly _Pants[] PantMeshes = { _Pants.Default_Pant, _Pants.Default_Pant, _Pants.Default_Pant, _Pants.Traditional_Pant, _Pants.Three_Forth, _Pants.Three_Forth, _Pants.Three_Forth, _Pants.Half_Pant, _Pants.Half_Pant };
    static readonly string[] ShoeNames = { "Default_Shoes", "Shoes_Blue_Gray", "Shoes_Yellow_Maroon", "Shoes_Blue_Denim" };
    // Price slots 1-24: three characters, the shirts (4-13), pants (14-21) and shoes (22-24).
    static readonly int[] Prices = { 0, 5000, 10000, 250, 300, 350, 400, 500, 600, 700, 800, 1000, 1200, 300, 400, 500, 600, 700, 800, 900, 1000, 350, 450, 550 };

    static void Store()
    {
        Object.FindObjectOfType<StoreData>().customizationData = Array.ConvertAll(Prices, p => new CustomizationData { price = p });
        GameObject store = new GameObject("ClothsStore");
        GameObject character = Child(store, "StoreCharacter");
        character.AddComponent<Animator>();
        StoreViewCustomCharacter view = character.AddComponent<StoreViewCustomCharacter>();
        view._Shirt_ = Meshes(character, Enum.GetNames(typeof(_Shirts)));
        view._Pant_ = Meshes(character, Enum.GetNames(typeof(_Pants)));
        view._shoe_ = Meshes(character, "Shoes")[0];
        view._Shirtmaterials = Materials(ShirtNames);
        view._Pantmaterials = Materials(PantNames);
        view._Shoematerials = Materials(ShoeNames);
        view.shirtsButton = Category(store, "Shirts_btn");
        view.pantsButton = Category(store, "Pants_btn");
        view.shoesButton = Category(store, "Shoes_btn");
        view.ShirtsGridParent = Child(store, "Shirts");
        view.PantsGridParent = Child(store, "Pants");
        view.ShoesGridParent = Child(store, "Shoes");
        view.ShirtsGridParent.AddComponent<ShowSelectedShirt>();
        view.PantsGridParent.AddComponent<ShowSelectedPant>();
        view.ShoesGridParent.AddComponent<ShowSelectedShoes>();
        for (int i = 0; i < ShirtNames.Length; i++)
        {
            ShirtSelect shirt = Tile<ShirtSelect>(view.ShirtsGridParent, ShirtNames[i]);
            shirt.Shirt_Type = ShirtMeshes[i];
            shirt.Shirt_Color = (_ShirtColor)i;
            shirt.Shirt_ID = (_ShirtID)i;
        }
        for (int i = 0; i < PantMeshes.Length; i++)
        {
            PantSelect pant = Tile<PantSelect>(view.PantsGridParent, PantNames[i]);
            pant.Pant_Type = PantMeshes[i];
            pant.Pant_Color = (_PantColor)i;
            pant.Pant_ID = (_PantID)i;
        }
        for (int i = 0; i < ShoeNames.Length; i++)
        {
            ShoeSelect shoe = Tile<ShoeSelect>(view.ShoesGridParent, ShoeNames[i]);
            shoe.shoe_Color = (_ShoeColor)i;
            shoe.shoe_ID = (_ShoeID)i;
        }
        view.storeClothPriceBG = Child(store, "PriceBG");
        Object.FindObjectOfType<GUIManager>().storeClothPriceTag = Child(view.storeClothPriceBG, "PriceTag").AddComponent<UILabel>();
        view.storeClothBuyButton = Child(store, "Buy_btn");
        view.storeClothBuyButton.AddComponent<StoreEventListener>().clickType = StoreEventType.BuyCloths;

        GameObject menu = GameObject.Find("MainMenu");
        Button(menu, "ClothsStore_btn", () => { menu.SetActive(false); store.SetActive(true); });
        Button(store, "Back_btn", () => { view.SetOriginalCostume(); store.SetActive(false); menu.SetActive(true); });

        GameObject player = GameObject.Find("Player");
        GameCostume costume = player.AddComponent<GameCostume>();
        costume.Shirt_Type = Meshes(player, Enum.GetNames(typeof(_Shirts)));
        costume.Pant_Type = Meshes(player, Enum.GetNames(typeof(_Pants)));
        costume.Shoe_Type = Meshes(player, "Shoes");
        UIButton play = GameObject.Find("Play").GetComponent<UIButton>();
        EventDelegate.Add(play.onClick, view.SetMatFirstTime);
        EventDelegate.Add(play.onClick, costume.SetCharacterCostume);

        // The scene holds the store active, so that its character wakes (the run dresses the runner through it); the
        // menu comes first, so the store is hidden once the scene has loaded.
        Action<Scene, LoadSceneMode> hide = null;
        hide = (scene, mode) => { SceneManager.sceneLoaded -= hide; store.SetActive(false); };
        SceneManager.sceneLoaded += hide;
    }

    static GameObject[] Meshes(GameObject parent, params string[] names)
    {
        GameObject[] meshes = Array.ConvertAll(names, n => Child(parent, n));
        for (int i = 0; i < meshes.Length; i++)
        {
            meshes[i].AddComponent<MeshRenderer>();
            meshes[i].SetActive(i == 0);
        }
        return meshes;
    }

    static Material[] Materials(string[] names)
    {
        return Array.ConvertAll(names, n => new Material { name = n, mainTexture = new Texture2D(1, 1) { name = n } });
    }

    static GameObject Category(GameObject store, string name)
    {
        GameObject button = Child(store, name);
        button.AddComponent<UISprite>();
        Child(Child(button, "Tag"), "TagLabel").AddComponent<UILabel>();
        return button;
    }

    static T Tile<T>(GameObject grid, string name) where T : Component
    {
        GameObject tile = Child(grid, name);
        tile.AddComponent<UISprite>().spriteName = name;
        Child(tile, "Tick");
        Child(tile, "Glow");
        Child(Child(tile, "PriceLabel"), "Label").AddComponent<UILabel>();
        return tile.AddComponent<T>();
    }
}
