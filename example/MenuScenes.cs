/*
 * Builds the two menu scenes in code. Loading creates the DataManager, the SoundManager with its
 * clips and music icons, the SDKManager with its ad mode picked by platform, and an OnScenceLoad
 * that moves on to Main after a delay of 1. MainScene builds the canvas with MainScence and its
 * popups. Each popup gets a Show button on the canvas and a Hide button inside, both calling
 * MainScence's Show or Hide with that popup.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Scenes 0 "Loading" and 1 "Main": the objects the scripts look up or read, buttons wired to their handlers.
public static class MenuScenes
{
    public static void Loading()
    {
        Build.Obj("DataManager").AddComponent<DataManager>();

        GameObject sound = Build.Obj("SoundManager");
        sound.AddComponent<AudioSource>();
        SoundManager soundManager = sound.AddComponent<SoundManager>();
        // There is one clip per SoundType name in declaration order, so a clip's index is its enum
        // value: VIC, the eighth member, gives index 7 and a clip named VIC.
        soundManager.audioClips = Enum.GetNames(typeof(SoundType)).Select(name => new AudioClip { name = name }).ToArray();
        soundManager.MusicButton = new[] { Build.Art("music_on"), Build.Art("music_off") };

        SDKManager sdk = Build.Obj("SDKManager").AddComponent<SDKManager>();
        // Android runs the ad SDK, and every other platform gets STANDARD.
        sdk.m_SDKType = Application.platform == RuntimePlatform.Android ? SDKType.AD : SDKType.STANDARD;
        // These are non-public SDKManager fields, set by name through reflection.
        Build.Set(sdk, "UpdateToQuit", true);
        Build.Set(sdk, "UpdateShowBannerTime", 30f);

        OnScenceLoad load = Build.Obj("OnScenceLoad").AddComponent<OnScenceLoad>();
        load.s = "Main";
        load.delay = 1;
    }

    public static void MainScene()
    {
        GameObject canvas = Build.Canvas();
        MainScence main = Build.Obj("MainScence", canvas).AddComponent<MainScence>();
        main.audioMute = Build.Btn("audioMute", canvas, null);
        Build.Btn("AdbyDis", canvas, null).gameObject.AddComponent<AdbyDis>();

        // This makes ShowSignShop on the canvas and HideSignShop inside the popup.
        main.SignShop = Build.Popup("SignShop", canvas, main.Show, main.Hide);
        PopSign popSign = main.SignShop.AddComponent<PopSign>();
        popSign.ItemsGrid = Build.Obj("ItemsGrid", main.SignShop).transform;
        // Seven day entries, Day1 to Day7, each labelled 第N天 with a hidden Mask image.
        for (int day = 1; day <= 7; day++)
        {
            GameObject item = Build.Obj("Day" + day, popSign.ItemsGrid.gameObject);
            Build.Label("Text", item, "第" + day + "天");
            Build.Img("Mask", item, "mask", false);
        }
        Build.Btn("Claimed", main.SignShop, popSign.Claimed);
        Build.Btn("ClaimedDoubleByad", main.SignShop, popSign.ClaimedDoubleByad);

        GameObject wheel = Build.Popup("PopDio", canvas, main.Show, main.Hide);
        PopDio popDio = wheel.AddComponent<PopDio>();
        popDio.freeTime = Build.Label("freeTime", wheel);
        popDio.nextFullTime = Build.Label("nextFullTime", wheel);
        popDio.freeButton = Build.Btn("freeButton", wheel, popDio.freeDio);
        popDio.adButton = Build.Btn("adButton", wheel, popDio.freeDioByAd);
        popDio.Dio = Build.Img("Dio", wheel, "wheel").gameObject;

        GameObject levels = Build.Popup("PopLevelSlect", canvas, main.Show, main.Hide);
        PopLevelSlect popLevel = levels.AddComponent<PopLevelSlect>();
        popLevel.StarSprites = new[] { Build.Art("star1"), Build.Art("star2"), Build.Art("star3") };
        popLevel.levelGrid = Build.Obj("levelGrid", levels).transform;
        for (int i = 1; i <= 10; i++)
        {
            // Ten level buttons without click handlers, each with a LevelItem, a text label, a
            // Lock image and an empty Star image.
            GameObject item = Build.Btn("Level" + i, popLevel.levelGrid.gameObject, null).gameObject;
            item.AddComponent<LevelItem>();
            Build.Label("Text", item);
            Build.Img("Lock", item, "lock");
            Build.Img("Star", item);
        }
        popLevel.leftBtn = Build.Btn("leftBtn", levels, popLevel.OnClickLeft);
        popLevel.rightBtn = Build.Btn("rightBtn", levels, popLevel.OnClickRight);

        main.LifeShop = Build.Popup("LifeShop", canvas, main.Show, main.Hide);
        Build.Btn("AddLifeByad", main.LifeShop, main.AddLifeByad);
        main.CoinShop = Build.Popup("CoinShop", canvas, main.Show, main.Hide);
        Build.Btn("AddCoinByad", main.CoinShop, main.AddCoinByad);
    }
}
