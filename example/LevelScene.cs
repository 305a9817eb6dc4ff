/*
 * Builds one level scene in code: a Canvas with a UI object carrying GameUI, LevelStar and Revive,
 * their labels, hold buttons and inactive popups, a tutorial holder, a following camera, and a map
 * named after the level with both players, tagged colliders and one of each prop. Level is the
 * entry point. The private helpers place objects under the map at fixed coordinates and return the
 * component, so the caller can wire it into another component's fields. Non-public fields go
 * through Build.Set by name. Button handlers are GameUI, Revive and Reward methods, so each of
 * those components is created before the buttons that call it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

// Scenes "_1".."_20": the level UI and one map, named Map_N by N, with both players, keys, door, hazards and props.
public static class LevelScene
{
    public static void Level(int level)
    {
        // Build.Canvas supplies ShowTips and its tip template, and every UI object below hangs
        // under this canvas.
        GameObject canvas = Build.Canvas();
        GameObject ui = Build.Obj("UI", canvas);
        GameUI gameUI = ui.AddComponent<GameUI>();
        LevelStar levelStar = ui.AddComponent<LevelStar>();
        Revive revive = ui.AddComponent<Revive>();

        gameUI.LevelTips = Build.Label("LevelTips", ui);
        gameUI.LevelTips.gameObject.SetActive(false);
        // There are twenty-one entries so the index equals the level number 1 to 20, with index 0
        // left empty; for n = 3 the entry starts with 第3关. The doubled backslash puts a backslash
        // and an n into the text rather than a line break.
        gameUI.leveltips = Enumerable.Range(0, 21).Select(n => n == 0 ? "" : "第" + n + "关\\n收集所有钥匙，红蓝两人都进门").ToArray();
        gameUI.taskText = Build.Label("taskText", ui);
        gameUI.SwapImage = Build.Img("SwapImage", ui, "swap_blue");
        // Index 0 is the blue art and index 1 the red, matching the blue sprite SwapImage starts
        // with.
        gameUI.SwapSprites = new[] { Build.Art("swap_blue"), Build.Art("swap_red") };
        gameUI.JumpUpMax = 8;
        gameUI.MoveMax = 3;
        levelStar.curText = Build.Label("curText", ui);
        levelStar.sprites = new[] { Build.Art("star1"), Build.Art("star2"), Build.Art("star3") };
        gameUI.rightHeld = Build.Img("rightHeld", ui).gameObject.AddComponent<ButtonHeld>();
        gameUI.leftHeld = Build.Img("leftHeld", ui).gameObject.AddComponent<ButtonHeld>();
        gameUI.jumpHeld = Build.Img("jumpHeld", ui).gameObject.AddComponent<ButtonHeld>();
        // Releasing left or right sends the current player back to idle; the jump button gets no
        // such trigger.
        gameUI.rightHeld.gameObject.AddComponent<EventTrigger>().pointerUp = gameUI.RestCurPlayerToIdle;
        gameUI.leftHeld.gameObject.AddComponent<EventTrigger>().pointerUp = gameUI.RestCurPlayerToIdle;
        Build.Btn("Pausem", ui, gameUI.Pausem);
        Build.Btn("Swap", ui, gameUI.Swap);
        gameUI.SkipButton = Build.Btn("SkipButton", ui, gameUI.NextByAd).gameObject;
        gameUI.ReviveText = Build.Label("ReviveText", ui);
        gameUI.ReviveText.gameObject.SetActive(false);

        // Null show and hide handlers mean Build.Popup adds no Show or Hide buttons. The popup
        // starts inactive and is reached only through the GameUI field, with its own buttons added
        // as children.
        gameUI.Pause = Build.Popup("Pause", ui, null, null);
        Build.Btn("UnPausem", gameUI.Pause, gameUI.UnPausem);
        Build.Btn("Home", gameUI.Pause, gameUI.Home);
        Build.Btn("Replay", gameUI.Pause, gameUI.Replay);

        // The countdown label and image are children of the popup, so they are visible only while
        // it is active.
        gameUI.Revive = Build.Popup("Revive", ui, null, null);
        revive.LastCount = Build.Label("LastCount", gameUI.Revive);
        revive.LastTime = Build.Img("LastTime", gameUI.Revive, "countdown");
        Build.Btn("ReviveByCoins", gameUI.Revive, revive.ReviveByCoins);
        Build.Btn("GiveUp", gameUI.Revive, revive.GiveUp);

        gameUI.Reward = Build.Popup("Reward", ui, null, null);
        // Reward sits on the popup itself, and its Claim buttons are bound to that instance.
        Reward reward = gameUI.Reward.AddComponent<Reward>();
        Build.Btn("Claim", gameUI.Reward, reward.Claim);
        Build.Btn("ClaimByAd", gameUI.Reward, reward.ClaimByAd);

        // The star image and result text that LevelStar holds live on the victory popup.
        gameUI.Vic = Build.Popup("Vic", ui, null, null);
        levelStar.curStar = Build.Img("curStar", gameUI.Vic);
        levelStar.overText = Build.Label("overText", gameUI.Vic);
        Build.Btn("NextWithAd", gameUI.Vic, gameUI.NextWithAd);
        Build.Btn("NextFullLifeByAD", gameUI.Vic, gameUI.NextFullLifeByAD);
        Build.Btn("Home", gameUI.Vic, gameUI.Home);

        gameUI.Lose = Build.Popup("Lose", ui, null, null);
        Build.Btn("Replay", gameUI.Lose, gameUI.Replay);
        Build.Btn("Home", gameUI.Lose, gameUI.Home);

        // Both shops close through the same CloseAdd handler.
        gameUI.LifeShop = Build.Popup("LifeShop", ui, null, null);
        Build.Btn("AddLifeByad", gameUI.LifeShop, gameUI.AddLifeByad);
        Build.Btn("CloseAdd", gameUI.LifeShop, gameUI.CloseAdd);
        gameUI.CoinShop = Build.Popup("CoinShop", ui, null, null);
        Build.Btn("AddCoinByad", gameUI.CoinShop, gameUI.AddCoinByad);
        Build.Btn("CloseAdd", gameUI.CoinShop, gameUI.CloseAdd);

        // Four inactive step holders, each with a button built without a handler, so it has only
        // its ButtonSound until a listener is added.
        Turtorial turtorial = Build.Obj("Turtorial", canvas).AddComponent<Turtorial>();
        turtorial.left = Build.Obj("left", turtorial.gameObject, false);
        turtorial.leftc = Build.Btn("leftc", turtorial.left, null);
        turtorial.right = Build.Obj("right", turtorial.gameObject, false);
        turtorial.rightc = Build.Btn("rightc", turtorial.right, null);
        turtorial.swap = Build.Obj("swap", turtorial.gameObject, false);
        turtorial.swapc = Build.Btn("swapc", turtorial.swap, null);
        turtorial.jump = Build.Obj("jump", turtorial.gameObject, false);
        turtorial.jumpc = Build.Btn("jumpc", turtorial.jump, null);

        GameObject camera = Build.Obj("Camera");
        // The camera sits ten units back from the z = 0 plane that all map objects use.
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraFollow>().smooth = 5;

        // The map is named from the level number, so level 7 builds Map_7.
        GameObject map = Build.Obj("Map_" + level);
        // Component.tag sets the tag on the image's GameObject.
        Build.Img("BackGround", map, "background").tag = "BackGround";
        // Door is a trigger six units to the right, with an Animator.
        Build.Collider("Door", map, "Door", true, 6, 0).AddComponent<Animator>();
        // Blue starts at x = -3 and red at -2, both at y 0.
        Player(map, "PlayerBlue", "Blue", PlayerType.BLUE, -3);
        Player(map, "PlayerRed", "Red", PlayerType.RED, -2);
        // Ground is the only solid floor here, a non-trigger one unit down.
        Build.Collider("Ground", map, "Ground", false, 0, -1);
        Build.Collider("Key1", map, "Key", true, 2, 1);
        Build.Collider("Key2", map, "Key", true, 4, 1);
        // These are the Death triggers: the general one six units below, then one per colour,
        // tagged DeathRed and DeathBlue.
        Build.Collider("Death", map, "Death", true, 0, -6);
        Build.Collider("DeathRed", map, "DeathRed", true, 1, -1);
        Build.Collider("DeathBlue", map, "DeathBlue", true, 3, -1);
        // Drop is solid, not a trigger, at (5, 4).
        Build.Collider("Drop", map, "Drop", false, 5, 4);
        Props(map);
    }

    // the tagged root moves and animates; its child is the player's body, with its arrow and its feet
    static void Player(GameObject map, string root, string name, PlayerType type, float x)
    {
        // The root's tag is its own name, such as PlayerBlue, and it carries the Animator and
        // Rigidbody2D whose transform the children follow.
        GameObject rootObj = Build.Obj(root, map, true, root);
        rootObj.transform.localPosition = new Vector3(x, 0, 0);
        rootObj.AddComponent<Animator>();
        rootObj.AddComponent<Rigidbody2D>();
        // Passing a null tag skips the tag assignment in Build.Obj; this solid collider carries
        // Player and PlayerBase.
        GameObject body = Build.Collider(name, rootObj, null, false, 0, 0);
        Player player = body.AddComponent<Player>();
        player.playerType = type;
        body.AddComponent<PlayerBase>();
        player.curArrow = Build.Obj(name + "Arrow", body).AddComponent<SpriteRenderer>();
        // The feet are a trigger half a unit below the body, holding PlayerIsCanJump.
        Build.Collider(name + "Feet", body, null, true, 0, -0.5f).AddComponent<PlayerIsCanJump>();
    }

    // one of each prop, named after its script; templates kept under each prop's inactive Prefabs holder
    static void Props(GameObject map)
    {
        // Each switch gets a propType that matches the one target field filled after it: this
        // plate drives a ladder, and the second plate drives two iron bricks.
        OpenProp1 plate = Switch<OpenProp1>(map, "OpenProp1", "OPEN1", 7, -1);
        plate.propType = PropType.Ladder;
        plate.ladderProp = Mover<LadderProp>(map, "LadderProp", "ladder", null, 8);
        OpenProp1 brickPlate = Switch<OpenProp1>(map, "OpenProp1Bricks", "OPEN1", 9, -1);
        brickPlate.propType = PropType.iron_brick;
        brickPlate.iron_BrickProps = new[] { Mover<iron_brickProp>(map, "iron_brickProp1", "iron1", "Iron", 10), Mover<iron_brickProp>(map, "iron_brickProp2", "iron2", "Iron", 11) };

        // The lever drives two fires; the second lever fills the single iron_Brick field rather
        // than an array.
        OpenProp2 lever = Switch<OpenProp2>(map, "OpenProp2", "OPEN2", 12, -1);
        lever.propType = PropType.Fire;
        lever.fireProps = new[] { Fire(map, "FireProp1", "fire1", 13), Fire(map, "FireProp2", "fire2", 14) };
        OpenProp2 brickLever = Switch<OpenProp2>(map, "OpenProp2Brick", "OPEN2", 15, -1);
        brickLever.propType = PropType.iron_brick;
        brickLever.iron_Brick = Mover<iron_brickProp>(map, "iron_brickProp3", "iron3", "Iron", 16);

        // These two movers have auto set and no switch, and the monster's moving collider is
        // tagged Death.
        Mover<LadderProp>(map, "LadderPropAuto", "ladderAuto", null, 17).auto = true;
        Mover<MonsterProp>(map, "MonsterProp", "monster", "Death", 18).auto = true;

        GameObject box = Build.Collider("Box", map, "Box", false, 19, 0);
        box.AddComponent<Animator>();
        // The box is a solid collider tagged Box with isfloating set.
        box.AddComponent<Box>().isfloating = true;

        BulletProp gun = Build.Obj("BulletProp", map).AddComponent<BulletProp>();
        gun.transform.localPosition = new Vector3(21, 0, 0);
        // start is a child half a unit to the left of the gun.
        gun.start = Build.Obj("start", gun.gameObject).transform;
        gun.start.localPosition = new Vector3(-0.5f, 0, 0);
        // The bullet template sits in an inactive Prefabs holder, out of the running scene while
        // staying active itself.
        gun.bulletObj = Build.Collider("bullet", Build.Prefabs(gun.gameObject), "Bullet", false, 0, 0);
        gun.bulletObj.AddComponent<Rigidbody2D>();
        gun.bulletObj.AddComponent<Animator>();
        gun.bulletObj.AddComponent<bulletItem>();

        FireDropProp dropper = Build.Obj("FireDropProp", map).AddComponent<FireDropProp>();
        dropper.transform.localPosition = new Vector3(22, 4, 0);
        // The drop template is kept the same way, under the dropper's own Prefabs holder.
        dropper.dropObj = Build.Collider("drop", Build.Prefabs(dropper.gameObject), "Drop", false, 0, 0);
        dropper.dropObj.AddComponent<Animator>();
        dropper.dropObj.AddComponent<FireDropItem>();

        GameObject poison = Build.Obj("PoisonProp", map);
        poison.transform.localPosition = new Vector3(24, -1, 0);
        // from and to sit one unit on either side of the poison prop.
        Build.Obj("from", poison).transform.localPosition = new Vector3(-1, 0, 0);
        Build.Obj("to", poison).transform.localPosition = new Vector3(1, 0, 0);
        GameObject bubble = Build.Collider("bubble", Build.Prefabs(poison), null, true, 0, 0);
        bubble.AddComponent<Animator>();
        bubble.AddComponent<Rigidbody2D>();
        bubble.AddComponent<Bublle>();
        // The Bublle field gets the template, not a live bubble.
        poison.AddComponent<PoisonProp>().Bublle = bubble;
        // The wall is a separate solid collider in the map, not a child of PoisonProp.
        Build.Collider("wall", map, null, false, 24, 4);

        // Red and blue crystals stand side by side at x 26 and 27.
        Crystal(map, "CrystalRed", CrystalProp.curColor.RED, 26);
        Crystal(map, "CrystalBlue", CrystalProp.curColor.BLUE, 27);
    }

    // a plate or lever: the script on the prop, its trigger a child tagged OPEN1 or OPEN2 and named after the prop
    static T Switch<T>(GameObject map, string name, string tag, float x, float y) where T : Component
    {
        GameObject prop = Build.Obj(name, map);
        prop.transform.localPosition = new Vector3(x, y, 0);
        prop.AddComponent<Animator>();
        // The trigger's name swaps OpenProp for OPEN, so OpenProp1Bricks gives OPEN1Bricks and
        // OpenProp2Brick gives OPEN2Brick; its tag is OPEN1 or OPEN2.
        Build.Collider(name.Replace("OpenProp", "OPEN"), prop, tag, true, 0, 0);
        // The script is added last, after the Animator and the trigger child exist.
        return prop.AddComponent<T>();
    }

    // LadderProp, iron_brickProp or MonsterProp: an object moved between its Start and End children
    static T Mover<T>(GameObject map, string name, string objName, string tag, float x) where T : Component
    {
        GameObject prop = Build.Obj(name, map);
        prop.transform.localPosition = new Vector3(x, 0, 0);
        Transform start = Build.Obj("Start", prop).transform;
        Transform end = Build.Obj("End", prop).transform;
        // Start stays at the prop's origin and End sits two units above it.
        end.localPosition = new Vector3(0, 2, 0);
        GameObject obj = Build.Collider(objName, prop, tag, false, 0, 0);
        T mover = prop.AddComponent<T>();
        // Build.Set finds fields by name through reflection, so T must declare Start, End, smooth
        // and its object field. A missing name makes GetField return null and SetValue throw, and
        // smooth must accept a float.
        Build.Set(mover, "Start", start);
        Build.Set(mover, "End", end);
        // iron_brickProp names its object field Obj; LadderProp and MonsterProp are both given
        // ladderObj.
        Build.Set(mover, typeof(T) == typeof(iron_brickProp) ? "Obj" : "ladderObj", obj);
        Build.Set(mover, "smooth", 1f);
        return mover;
    }

    static FireProp Fire(GameObject map, string name, string fireName, float x)
    {
        FireProp fire = Build.Obj(name, map).AddComponent<FireProp>();
        fire.transform.localPosition = new Vector3(x, 0, 0);
        // The flame is a trigger child tagged Death, kept in fire.obj.
        fire.obj = Build.Collider(fireName, fire.gameObject, "Death", true, 0, 0);
        return fire;
    }

    static void Crystal(GameObject map, string name, CrystalProp.curColor color, float x)
    {
        GameObject crystal = Build.Obj(name, map);
        crystal.transform.localPosition = new Vector3(x, 0, 0);
        crystal.AddComponent<Animator>();
        CrystalProp prop = crystal.AddComponent<CrystalProp>();
        prop.isDes = true;
        prop.CurColor = color;
        // The collider child takes the lowercased name, for example crystalred, and is added
        // directly, so it is solid and untagged.
        Build.Obj(name.ToLower(), crystal).AddComponent<BoxCollider2D>();
    }
}
