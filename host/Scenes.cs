/*
 * Builds scene objects in code: Build picks scene 0 or 1, and the static helpers create named
 * GameObjects, optionally under a parent at a local position, then add images, texts, buttons,
 * particles or colliders to them. Markers made with Mark all hang under one inactive root that
 * Build makes anew before the scene is built, so Mark must only be called from within Build.
 * BuildShop lays out the shop's two rows of product buttons and wires them to the Shop component's
 * handlers.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
    // Builds the two scenes in code, as Unity would load them; helpers for the shapes that repeat.
    public static class Scenes
    {
        // Inactive root for the empty objects that only mark a position.
        static GameObject marks;

        public static void Build(int n)
        {
            // Scene 0 holds it, as in Unity; built for scene 1 too when none is kept, so that a run may start in the kitchen.
            if (n == 0 || SoundManager.instance == null)
                Scene0.BuildSoundManager();
            // Made before the scene is built because Mark parents every marker to it; being
            // inactive, none of its children is active in the hierarchy.
            marks = Obj("Marks", null, 0, 0, false);
            if (n == 0)
                Scene0.Build();
            else
                Scene1.Build();
        }

        /// <summary>
        /// The position is set after parenting and is local to the parent, or the world position
        /// when there is none; the object is inactive only when active is false.
        /// </summary>
        public static GameObject Obj(string name, GameObject parent, float x, float y, bool active = true)
        {
            var o = new GameObject(name);
            if (parent != null)
                o.transform.SetParent(parent.transform, false);
            o.transform.localPosition = new Vector3(x, y, 0);
            o.SetActive(active);
            return o;
        }

        public static GameObject Mark(string name, float x, float y) => Obj(name, marks, x, y);

        public static Image Img(string name, GameObject parent, float x, float y, bool active = true, string sprite = null)
        {
            Image image = Obj(name, parent, x, y, active).AddComponent<Image>();
            // The sprite is named after the object unless a sprite name is given, so Img("Oven",
            // p, 0, 0) gets a sprite named Oven.
            image.sprite = new Sprite(sprite ?? name);
            return image;
        }

        public static Text Txt(string name, GameObject parent, float x, float y, string text = "")
        {
            Text t = Obj(name, parent, x, y).AddComponent<Text>();
            t.text = text;
            return t;
        }

        public static GameObject Btn(string name, GameObject parent, float x, float y, UnityAction click, bool active = true)
        {
            GameObject o = Img(name, parent, x, y, active).gameObject;
            Button button = o.AddComponent<Button>();
            // A null click gives a button with no listener.
            if (click != null)
                button.onClick.AddListener(click);
            return o;
        }

        // A dialogue sits at its hidden place under an inactive panel, as the scripts expect.
        public static GameObject Dialogue(string name, GameObject hidden)
        {
            // The panel has no parent and sits at the origin, so the dialogue's local position
            // under it is the hidden marker's world position.
            GameObject panel = Obj(name + "Panel", null, 0, 0, false);
            return Img(name, panel, hidden.transform.position.x, hidden.transform.position.y).gameObject;
        }

        public static GameObject Particles(string name, GameObject parent, float x, float y)
        {
            GameObject o = Obj(name, parent, x, y, false);
            o.AddComponent<ParticleSystem>();
            return o;
        }

        public static void Solid(GameObject o, bool moves)
        {
            o.AddComponent<BoxCollider2D>();
            if (moves)
                o.AddComponent<Rigidbody2D>();
        }

        public static Sprite[] Sprites(params string[] names) => names.Select(n => new Sprite(n)).ToArray();

        /// <summary>
        /// Numbers start at 1: Numbered("Smoke", 3) gives sprites Smoke1, Smoke2 and Smoke3.
        /// </summary>
        public static Sprite[] Numbered(string name, int count) => Sprites(Enumerable.Range(1, count).Select(i => name + i).ToArray());

        // The shop dialogue of either scene; its buttons are named after the product.
        public static Shop BuildShop(string prefix, GameObject dialogue, UnityAction close)
        {
            Shop shop = dialogue.AddComponent<Shop>();
            shop.coinsText = Txt(prefix + "ShopCoinsText", dialogue, 0, 200);
            string[] names = { "BuySmallPack", "BuyMediumPack", "BuyLargePack", "UnlockEverything", "RemoveAds" };
            UnityAction[] actions = { shop.clickonBuySmallPackButton, shop.clickonBuyMediumPackButton, shop.clickonBuyLargePackButton, shop.clickonUnlockAllButton, shop.clickOnRemoveAdsButton };
            UnityAction[] actionsLM = { shop.clickonBuySmallPackButtonLM, shop.clickonBuyMediumPackButtonLM, shop.clickonBuyLargePackButtonLM, shop.clickonUnlockAllButtonLM, shop.clickOnRemoveAdsButtonLM };
            var buttons = new GameObject[names.Length];
            // Product i goes to x = -400 + 200 * i, so the five buttons sit at -400, -200, 0, 200
            // and 400, with the LM row 200 below each.
            for (int i = 0; i < names.Length; i++)
            {
                buttons[i] = Btn(prefix + names[i], dialogue, -400 + 200 * i, 0, actions[i]);
                Btn(prefix + names[i] + "LM", dialogue, -400 + 200 * i, -200, actionsLM[i]);
            }
            // Only the main-row buttons are kept; indexes 3 and 4 are UnlockEverything and
            // RemoveAds in the names array.
            shop.unlockEverythingButton = buttons[3];
            shop.removeAdsButton = buttons[4];
            Btn(prefix + "FreeCoins", dialogue, 0, -400, shop.clickOnGetFreeCoins);
            Btn(prefix + "ShopClose", dialogue, 400, 300, close);
            return shop;
        }
    }
}
