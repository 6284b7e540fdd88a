// The start's scene, prefab and animation-clip tables: what the missing scene and prefab files held,
// read off the code (../shared/SCENES.md). They stand in for those files, which are not written.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scenes and prefabs in code and registers the timed clip calls and the Inspector's
/// field tables. Register must run before a scene loads. Each scene builder clears the placed list,
/// places its scripts and fills them, and Lookup then resolves references to that scene's scripts.
/// </summary>
public static class SceneTable
{
    /// <summary>The scripts the current scene placed: the "one instance" that references point at.</summary>
    private static readonly List<Component> placed = new List<Component>();

    /// <summary>Handlers whose button lies in the window's own objects (field names): a tap reaches
    /// it only while they show. The tutorial's tap catcher sits in its message box; a stop's button in
    /// its GoToFloorObj; the title's icons and the shop rows' buttons are their own fields.</summary>
    public static readonly Dictionary<string, string[]> ButtonOn = new Dictionary<string, string[]>
    {
        { "TutorialWindow.TapToNextStep", new[] { "MessageGroup", "ClickDetectObj" } },
        { "ElevatorObject.GoToFloor", new[] { "GoToFloorObj" } },
        { "Title.OpenSwordUnlock", new[] { "SwordIcon" } },
        { "Title.OpenShielUnlock", new[] { "ShieldIcon" } },
        { "Title.OpenFairyUnlock", new[] { "FairyIcon" } },
        { "Title.OpenBookWindow", new[] { "BookIconObj" } },
        { "SwordUnlockObject.UnlockSword", new[] { "UnlockBtn" } },
        { "SwordUnlockObject.UsingSword", new[] { "EquipmentBtn" } },
        { "ShieldUnlockObject.UnlockShield", new[] { "UnlockBtn" } },
        { "ShieldUnlockObject.UsingShield", new[] { "EquipmentBtn" } },
        { "FairyUnlock.UnlockFairy", new[] { "UnlockBtn" } },
        { "FairyUnlock.UsingFairy", new[] { "EquipmentBtn" } },
        { "SwordLevelUpObject.LevelUpSword", new[] { "UnlockBtn" } },
        { "ShieldLevelUpObject.LevelUpShield", new[] { "UnlockBtn" } },
        { "FairyLevelUpObject.LevelUpFairy", new[] { "UpLevelBtn" } },
    };

    public static Component Lookup(Type type)
    {
        // Returns the first placed script of that type or a subtype, in placement order, skipping
        // destroyed ones. It returns null when none was placed, and the field then stays null.
        return placed.FirstOrDefault(c => c != null && type.IsInstanceOfType(c));
    }

    public static void Register()
    {
        // The loading scene holds only a LoadingScreen at the root; it is not filled.
        Engine.Scenes["Loading"] = () => Place(null, typeof(LoadingScreen));
        Engine.Scenes["Title"] = BuildTitle;
        Engine.Scenes["GamePlay"] = BuildGamePlay;
        // Prefabs, clips and field tables are set straight away, while the scene builders run only
        // on a later LoadScene. Every entry is written by indexer or set add, so a second Start
        // repeats this without duplicates.
        RegisterPrefabs();
        RegisterClips();
        RegisterFields();
    }

    private static GameObject Place(Transform parent, params Type[] scripts)
    {
        // The object is named after its first script, and every script added goes into placed so
        // that Lookup can find it.
        var go = new GameObject(scripts[0].Name);
        go.transform.SetParent(parent, false);
        foreach (Type t in scripts) placed.Add(go.AddComponent(t));
        return go;
    }

    private static void FillPlaced()
    {
        // Fills every placed script in placement order, with Lookup resolving references to the
        // scene's scripts.
        foreach (Component c in placed.ToList())
            if (c is MonoBehaviour mb && c != null) Inspector.FillScript(mb, Lookup);
        // The book's rows sit on their pages, which it shows and hides.
        var book = (FoodWindow)Lookup(typeof(FoodWindow));
        // This must come after filling, since the row parents and pages are placeholders made
        // then. It needs the FoodWindow that BuildCommon places.
        book.Food01Parent.SetParent(book.Food1Obj.transform, false);
        book.Food02Parent.SetParent(book.Food2Obj.transform, false);
    }

    /// <summary>The managers and popups that both the title and the dungeon hold. The ad manager
    /// keeps itself across loads, so a scene adds it only when there is none.</summary>
    private static void BuildCommon(bool loading)
    {
        // Cleared first, so Lookup never returns a script from the scene before.
        placed.Clear();
        var managers = new GameObject("Managers");
        foreach (Type t in new[] { typeof(SoundManager), typeof(ResourcesManager), typeof(GameWindowController), typeof(FoodWindow),
            typeof(IAPComboManager), typeof(SocialGameConnect), typeof(GaltatoTwitterManager) })
            Place(managers.transform, t);
        // An ad manager that survived the last load is reused and entered into placed, so
        // references resolve to it. It is filled again, and fields already holding objects are
        // kept.
        AdfurikunAdsManager ads = UnityEngine.Object.FindObjectOfType<AdfurikunAdsManager>();
        if (ads == null) Place(null, typeof(AdfurikunAdsManager));
        else placed.Add(ads);
        var popups = new GameObject("Popups");
        // The controller and every popup share the "Popups" root, which Host.Blocked compares
        // against, so taps on popups pass the blocker. Each popup starts inactive.
        GameObject controller = Place(popups.transform, typeof(PopupController));
        foreach (Type t in new[] { typeof(TwoButtonMessagePopup), typeof(BuyDiamonPopup), typeof(NoButtonMessagePopup), typeof(PickupObjectInfoWindow),
            typeof(ChangeFloorPopup), typeof(ChangeFloorByElevatorPopup), typeof(TutorialWindow), typeof(PresentWindow), typeof(OpenWindow),
            typeof(EndingWindow), typeof(ReceiveRubyPopup), typeof(TheLastestFloorPopup), typeof(DefaultPopup) })
            Place(popups.transform, t).SetActive(false);
        // Made by hand and assigned before FillPlaced, so the filler keeps this object rather than
        // making a placeholder. It shows only while a GamePlay scene starts.
        var loadingObj = new GameObject("PopupController.LoadingObj");
        loadingObj.transform.SetParent(controller.transform, false);
        loadingObj.SetActive(loading);
        controller.GetComponent<PopupController>().LoadingObj = loadingObj;
    }

    private static void BuildTitle()
    {
        // The title is built with the loading cover hidden.
        BuildCommon(false);
        Place(null, typeof(Title));
        FillPlaced();
    }

    private static void BuildGamePlay()
    {
        // The dungeon is built with the loading cover shown.
        BuildCommon(true);
        Place(null, typeof(DungeonGameManager));
        Place(null, typeof(HeaderController));
        GameObject room = Place(null, typeof(RoomController));
        foreach (Type t in new[] { typeof(TrapController), typeof(EnemyController), typeof(TreasureBoxController), typeof(ObstacleController),
            typeof(DoorController), typeof(RoomBackground), typeof(RoomNodeController) })
            Place(room.transform, t);
        // The hero carries four scripts on one object, and sits under the room with the room's
        // controllers.
        GameObject player = Place(room.transform, typeof(PlayerObject), typeof(PlayerAnimationController), typeof(PlayerUsingItem), typeof(PlayerTutorial));
        // An untagged 100 by 100 trigger box.
        Collider(player, null, 100, 100);
        Place(null, typeof(PickupCollectionController));
        // The elevator window and the boss room window start hidden.
        Place(null, typeof(ElevatorWindowController)).SetActive(false);
        Place(null, typeof(BossRoomWindow)).SetActive(false);
        var playerObject = player.GetComponent<PlayerObject>();
        var animation = player.GetComponent<PlayerAnimationController>();
        // The animation controller is filled early so that its image and grave exist. PlayerObject
        // is pointed at those same objects, and FillPlaced later keeps them because the fields are
        // already set.
        Inspector.FillScript(animation, Lookup);
        playerObject.PlayerSprite = animation.PlayerImg;
        playerObject.GraveObj = animation.Grave.gameObject;
        playerObject.Type = DungeonCharacterType.Player;
        FillPlaced();
    }

    private static BoxCollider2D Collider(GameObject go, string tag, float width, float height, float offsetY = 0)
    {
        // Always a trigger. The tag is set only when one is given, so null leaves the object's tag
        // alone.
        var box = go.AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        box.size = new Vector2(width, height);
        box.offset = new Vector2(0, offsetY);
        if (tag != null) go.tag = tag;
        return box;
    }

    /// <summary>A prefab: the scripts on one object, filled; the builder can add to it first.</summary>
    private static void Prefab(string name, Type[] scripts, Action<GameObject> build = null)
    {
        // Registers a factory: each request builds a new object. The builder runs before Fill, so
        // parts set by hand are kept, and parts named with a dot are not filled again.
        Engine.Prefabs[name] = () =>
        {
            var go = new GameObject(name);
            foreach (Type t in scripts) go.AddComponent(t);
            build?.Invoke(go);
            Inspector.Fill(go, Lookup);
            return go;
        };
    }

    private static T Part<T>(GameObject go, string name) where T : Component
    {
        // An empty child with one component. The callers name it "Type.Field", and the dot makes
        // Inspector.Fill skip it.
        var child = new GameObject(name);
        child.transform.SetParent(go.transform, false);
        return child.AddComponent<T>();
    }

    private static void RegisterPrefabs()
    {
        Prefab("TrapFire", new[] { typeof(TrapFireObject) }, go =>
        {
            var fire = go.GetComponent<TrapFireObject>();
            // The fire box is a tagged trigger, 100 wide and 280 tall with its centre 220 below
            // the object, and starts disabled.
            fire.FireBox = Collider(Part<Transform>(go, "TrapFireObject.FireBox").gameObject, "TrapFire", 100, 280, -220);
            fire.FireBox.enabled = false;
        });
        Prefab("TrapArrow", new[] { typeof(TrapArrowObject) });
        Prefab("TrapNeedle", new[] { typeof(TrapNeedleObject) }, go =>
        {
            var needle = go.GetComponent<TrapNeedleObject>();
            // The needle collider starts disabled; the FloorTrap clip turns it on and off.
            needle.NeedleCollider = Collider(Part<Transform>(go, "TrapNeedleObject.NeedleCollider").gameObject, "TrapNeedle", 100, 100);
            needle.NeedleCollider.enabled = false;
        });
        Prefab("TrapMana", new[] { typeof(TrapManaObject) });
        Prefab("ArrowObject", new[] { typeof(ArrowObject) }, go => Collider(go, "Arrow", 40, 40));
        Prefab("Enemy", new[] { typeof(EnemyObject), typeof(EnemyAnimationController) }, go =>
        {
            Collider(go, null, 100, 100);
            // One Image serves as both the enemy's picture and the animation controller's target,
            // so frames drawn by one are what the other shows.
            var image = Part<Image>(go, "EnemyObject.EnemyImage");
            go.GetComponent<EnemyObject>().EnemyImage = image;
            go.GetComponent<EnemyAnimationController>().Enemy = image;
        });
        Prefab("AttackAnimation", new[] { typeof(AttackAnimation) });
        Prefab("Food", new[] { typeof(FoodObject) }, go => Collider(go, "Food", 100, 100));
        Prefab("Door", new[] { typeof(DoorObject) });
        Prefab("Treasure", new[] { typeof(TreasureBoxObject) }, go => Collider(go, "TreasureBox", 100, 100));
        Prefab("Obstacle", new[] { typeof(ObstacleObject) }, go => Collider(go, null, 100, 100));
        Prefab("PickupCollectionObject", new[] { typeof(PickupCollectionObject) });
        Prefab("ElevatorObject", new[] { typeof(ElevatorObject) });
        Prefab("FoodWindowData", new[] { typeof(FoodWindownObject) });
        Prefab("SwordUnlock", new[] { typeof(SwordUnlockObject) });
        Prefab("ShieldUnlock", new[] { typeof(ShieldUnlockObject) });
        Prefab("FairyUnlock", new[] { typeof(FairyUnlock) });
        Prefab("SwordLevel", new[] { typeof(SwordLevelUpObject) });
        Prefab("ShieldLevel", new[] { typeof(ShieldLevelUpObject) });
        Prefab("FairyLevel", new[] { typeof(FairyLevelUpObject) });
        Prefab("Fairy/fairy_unlock", new[] { typeof(FairyUnlockWindow) });
        Prefab("Fairy/fairy_levelup", new[] { typeof(FairyLevelWindow) });
        Prefab("sword/sword_unlock", new[] { typeof(SwordUnlockWindow) });
        Prefab("sword/sword_levelup", new[] { typeof(SwordLevelUpWindow) });
        Prefab("shield/shield_unlock", new[] { typeof(ShieldUnlockWindow) });
        Prefab("shield/shield_levelup", new[] { typeof(ShieldLevelUpWindow) });
        Prefab("RoomNodeObject", new[] { typeof(RoomNodeObject) });
        Prefab("HeaderRoomObject", new[] { typeof(HeaderRoomObject) }, go =>
        {
            // The tile's background and ways sit in its RoomObj, which the map shows and hides.
            var tile = go.GetComponent<HeaderRoomObject>();
            // The background and four way images go under RoomObj. Four matches the ListStreet
            // length in RegisterFields, so the filler keeps this list.
            tile.RoomObj = Part<Transform>(go, "HeaderRoomObject.RoomObj").gameObject;
            tile.BackgroundImg = Part<Image>(tile.RoomObj, "HeaderRoomObject.BackgroundImg");
            tile.ListStreet = Enumerable.Range(0, 4).Select(i => Part<Image>(tile.RoomObj, "HeaderRoomObject.ListStreet[" + i + "]")).ToList();
        });
        Prefab("FlashEffect", new[] { typeof(Image) });
        // Fields filled by loading these prefabs by name, not with placeholders.
        Inspector.PrefabFields["RoomController.NodeObjectPrefab"] = "RoomNodeObject";
        Inspector.PrefabFields["HeaderController.HeaderRoomObjPrefab"] = "HeaderRoomObject";
        Inspector.PrefabFields["ResourcesManager.FlashEffect"] = "FlashEffect";
    }

    /// <summary>
    /// Sets or replaces the calls for one animation state: each ClipEvent pairs a time with a
    /// method name or an action.
    /// </summary>
    private static void Clip(string state, params ClipEvent[] calls) { Engine.Clips[state] = calls; }

    private static void RegisterClips()
    {
        Clip("WindowAnimation", new ClipEvent(0.3f, "FinishStartAnimation"));
        Clip("FoodWindow", new ClipEvent(0.3f, "FinishAnimation"));
        // The three box states share a single finishing call.
        foreach (string box in new[] { "TreasureBox", "TreasureBoxPresent", "TreasureBoxTwitter" })
            Clip(box, new ClipEvent(0.5f, "FinishOpenBox"));
        Clip("TrapFire", new ClipEvent(0.5f, "FinishRunFireAnimation"));
        // Needle collider on at 0.1 and off at 0.4, then the finish call at 0.5. The action finds
        // TrapNeedleObject on the animator's own object, which holds because NeedleAnimator is
        // listed in OnOwner below.
        Clip("FloorTrap", new ClipEvent(0.1f, a => a.GetComponent<TrapNeedleObject>().NeedleCollider.enabled = true),
            new ClipEvent(0.4f, a => a.GetComponent<TrapNeedleObject>().NeedleCollider.enabled = false), new ClipEvent(0.5f, "FinishTrapEffect"));
        Clip("EnemyDie", new ClipEvent(0.5f, "FinishDieAnimation"));
        Clip("EnemyJump", new ClipEvent(0.3f, "FinishJump"));
        Clip("AnimationType=5", new ClipEvent(1f, "FinishShowGrave"));
        Clip("RevertHP", new ClipEvent(0.5f, "FinishRunRevertHP"));
        // StayEffect ends with the same call as RevertHP.
        Clip("StayEffect", new ClipEvent(0.5f, "FinishRunRevertHP"));
        Clip("PlayerAttack", new ClipEvent(0.3f, "FinishPlayerAttack"));
        Clip("EnemyAttack", new ClipEvent(0.3f, "FinishEnemyAttack"));
        Clip("TrapAttack", new ClipEvent(0.3f, "FinishTrapAttack"));
        Clip("BossRoom", new ClipEvent(1.5f, "FinishOpenBossRoom"));
        // Two calls in one state: the floor changes at 1, and the popup hides at 2.
        Clip("ChangeFloor", new ClipEvent(1f, "ChangeFloor"), new ClipEvent(2f, "HideChangeFloor"));
        Clip("ChangeFloorFadeOut", new ClipEvent(0.5f, "CloseChangeFloorPopup"));
        Clip("MoveFairyToEnemy", new ClipEvent(0.5f, "MoveHandToEnemy"));
        Clip("MoveFairyToEnemyInMonsterHouse", new ClipEvent(0.5f, "MoveHandToEnemyInMonsterHouse"));
    }

    private static void RegisterFields()
    {
        // Animators placed on their owner's object, where the clip calls reach the owner.
        foreach (string key in new[] { "GameWindowController.BGAnimator", "FoodWindow.WindownAnimator", "TreasureBoxObject.TreasureBoxAnimator",
            "TrapFireObject.FireAnimation", "TrapNeedleObject.NeedleAnimator", "EnemyObject.EnemyAnimator", "EnemyAnimationController.EnemyAnimator",
            "PlayerAnimationController.PlayerAnimator", "AttackAnimation.Animator", "BossRoomWindow.BossRoomAnimator",
            "ChangeFloorPopup.ChangeFloorAnimator", "ChangeFloorByElevatorPopup.PlayerRunAnimator", "TutorialWindow.TutorialAnimator" })
            Inspector.OnOwner.Add(key);
        // The revert-HP placeholder also carries a RevertHPObject, which Child fills since it is a
        // game script.
        Inspector.Extra["PlayerAnimationController.RevertHPAnimator"] = new[] { typeof(RevertHPObject) };
        // An entry with no types still counts. For game components it makes a placeholder child
        // instead of a lookup, and in lists it makes the elements fillable.
        foreach (string key in new[] { "OpenWindow.TopMessage", "OpenWindow.CenterMessage", "EndingWindow.TopMessage", "EndingWindow.CenterMessage" })
            Inspector.Extra[key] = new Type[0];
        Inspector.Extra["PresentWindow.ListNumber"] = new Type[0];
        // The equipment buttons also get an Image.
        foreach (string key in new[] { "SwordUnlockObject.EquipmentBtn", "ShieldUnlockObject.EquipmentBtn", "FairyUnlock.EquipmentBtn" })
            Inspector.Extra[key] = new[] { typeof(Image) };
        // These placeholders get a box of their own.
        foreach (string key in new[] { "OpenWindow.TopMessage", "OpenWindow.CenterMessage", "EndingWindow.TopMessage", "EndingWindow.CenterMessage",
            "ChangeFloorPopup.StartFloor", "ChangeFloorPopup.EndFloor", "ChangeFloorByElevatorPopup.NormalStartFloor",
            "ChangeFloorByElevatorPopup.NormalEndFloor", "MessagePopup.ButtonText" })
            Inspector.Boxed.Add(key);
        // List sizes by unindexed key. Three-part keys size a list field inside each element of
        // the two-part list, for example 12 door sprites in each of 7 entries.
        var lengths = new Dictionary<string, int>
        {
            { "DungeonGameManager.DoorSprite", 7 }, { "DungeonGameManager.DoorSprite.DoorSprite", 12 }, { "DungeonGameManager.RoomNodeLightSprite", 7 },
            { "DungeonGameManager.ObstalceSprite", 7 }, { "DungeonGameManager.FireSpriteList", 7 }, { "DungeonGameManager.ArrowSpriteList", 7 },
            { "DungeonGameManager.EnemyFoodSprite", 15 }, { "RoomController.GameBG", 7 }, { "HeaderController.HeaderBG", 7 }, { "HeaderController.FooterBG", 7 },
            { "HeaderController.BagSprite", 2 }, { "HeaderController.StreetSprite", 2 }, { "HeaderRoomObject.ListStreet", 4 },
            { "ResourcesManager.EnemyResoureceList", 35 }, { "ResourcesManager.EnemyResoureceList.NormalSprite", 2 }, { "ResourcesManager.EnemyResoureceList.WhiteBG", 2 },
            { "ResourcesManager.AttackPlayerSprite", 9 }, { "ResourcesManager.AttackEnemySprite", 1 }, { "ResourcesManager.AdsSprite", 2 },
            { "ResourcesManager.FoodSprite", 18 }, { "ResourcesManager.FoodSprite.FoodList", 3 }, { "ResourcesManager.FoodSprite.FoodNameList", 3 },
            { "ResourcesManager.FoodSprite.FoodSilhouetteList", 3 }, { "ResourcesManager.EnemyFoodSprite", 15 }, { "ResourcesManager.RateSprite", 3 },
            { "ResourcesManager.TreasureSprite", 17 }, { "ResourcesManager.TreasureItemSprite", 17 }, { "ResourcesManager.Swords", 9 },
            { "ResourcesManager.Shields", 9 }, { "ResourcesManager.Fairies", 9 }, { "ResourcesManager.SwordsName", 8 }, { "ResourcesManager.LockSwords", 8 },
            { "ResourcesManager.ShieldsName", 8 }, { "ResourcesManager.FairiesName", 8 }, { "ResourcesManager.UnlockFairies", 8 },
            { "PlayerAnimationController.PlayerResources", 10 }, { "PlayerAnimationController.PlayerSkinResources", 3 },
            { "PickupCollectionController.BGSprite", 3 }, { "SwordUnlockObject.EquipmentSprite", 2 }, { "ShieldUnlockObject.EquipmentSprite", 2 },
            { "FairyUnlock.EquipmentSprite", 2 }, { "PresentWindow.ListNumber", 4 }, { "MessagePopup.ButtonText", 3 },
            { "Title.TitleCharacter", 2 }, { "Title.SwordSprite", 9 }, { "Title.ShieldSprite", 9 },
        };
        foreach (var entry in lengths) Inspector.Lengths[entry.Key] = entry.Value;
        string[] bgm = { "bgm", "title", "ending", "boss_bgm", "exit", "elevator" };
        Inspector.Names["SoundManager.BGM"] = bgm;
        // The sound effect names are the string values of SoundName's public static fields, minus
        // the music names, each kept once.
        Inspector.Names["SoundManager.SE"] = typeof(SoundName).GetFields(BindingFlags.Public | BindingFlags.Static)
            .Select(f => (string)f.GetValue(null)).Where(n => !bgm.Contains(n)).Distinct().ToArray();
        // 5001 names with one prefix followed by 501 with another, 5502 in all. Names fixes the
        // list's length and each sprite's name.
        Inspector.Names["ResourcesManager.CostSpriteList"] = Enumerable.Range(0, 5001).Select(n => "r_" + n)
            .Concat(Enumerable.Range(0, 501).Select(n => "d_" + n)).ToArray();
    }
}
