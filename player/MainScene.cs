// The console player's main scene: what the engine's scene file would hold, built in code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Build wires the scene in three passes: it makes every object closed, links the managers and
/// fills each still-empty UI field with a blank, and only then opens the managers and the egg.
/// </summary>
public static class MainScene
{
    /// <summary>Builds the scene: managers opened in order, panels and mini games closed.</summary>
    public static void Build()
    {
        // One linear curve from (0,0) to (1,1) is shared: the game manager hands it to each hen's
        // flying egg, and the main egg gets the same instance.
        AnimationCurve curve = AnimationCurve.Linear(0f, 0f, 1f, 1f);

        // Each object is made closed first, so none of its components is enabled before the links
        // and blanks below are in place.
        EM_DataManager dataManager = Closed("EM_DataManager").AddComponent<EM_DataManager>();
        EM_GameManager gameManager = Closed("EM_GameManager").AddComponent<EM_GameManager>();
        EM_SoundManager soundManager = Closed("EM_SoundManager").AddComponent<EM_SoundManager>();
        Child(soundManager.gameObject, "AudioSource").AddComponent<AudioSource>();
        GPGS gpgs = Closed("GPGS").AddComponent<GPGS>();
        UnityParseManager parseManager = Closed("UnityParseManager").AddComponent<UnityParseManager>();
        UnityAdsShow adsShow = Closed("UnityAdsShow").AddComponent<UnityAdsShow>();
        UnityChartboostManager chartboost = Closed("UnityChartboostManager").AddComponent<UnityChartboostManager>();
        UnityVungleManager vungle = Closed("UnityVungleManager").AddComponent<UnityVungleManager>();
        UnityOneSignal oneSignal = Closed("UnityOneSignal").AddComponent<UnityOneSignal>();
        UnityForceQuitManager forceQuit = Closed("UnityForceQuitManager").AddComponent<UnityForceQuitManager>();
        CashStoreScripts store = Closed("CashStoreScripts").AddComponent<CashStoreScripts>();

        EM_EggDeal eggDeal = Closed("EggDealPanel").AddComponent<EM_EggDeal>();
        EM_EggDealPlus eggDealPlus = Closed("EggDealPlusPanel").AddComponent<EM_EggDealPlus>();
        EM_EventCouponPanel couponPanel = Closed("EventCouponPanel").AddComponent<EM_EventCouponPanel>();
        EM_FeverMode feverMode = Closed("FeverModePanel").AddComponent<EM_FeverMode>();
        // No reference is kept to this panel or to mini games 3 to 5; the FillBlanks pass still
        // reaches them through GameObject.all.
        Closed("GameHelpPanel").AddComponent<EM_GameHelpPanelLocal>();
        EM_StampEventManager stampEvent = Closed("StampEventPanel").AddComponent<EM_StampEventManager>();
        EM_SystemTextPopUp systemTextPopUp = Closed("SystemTextPopUp").AddComponent<EM_SystemTextPopUp>();
        Closed("StopEffect").AddComponent<EM_StopEffect>().stopTime = 1f;
        Closed("StopSound").AddComponent<EM_StopSound>().stopTime = 1f;
        // These two panels get no component; the board also becomes the parent of the parse
        // manager's blanks.
        GameObject top10Board = Closed("Top10BoardPanel");
        GameObject quitPanel = Closed("EggMoneyQuitPanel");
        EM_MiniGame1_Manager miniGame1 = Closed("EM_MiniGame1_Manager").AddComponent<EM_MiniGame1_Manager>();
        Closed("EM_MiniGame3_Manager").AddComponent<EM_MiniGame3_Manager>();
        Closed("EM_MiniGame4_Manager").AddComponent<EM_MiniGame4_Manager>();
        Closed("EM_MiniGame5_Manager").AddComponent<EM_MiniGame5_Manager>();
        // Made open, unlike the rest, so the text command lists this Text from the first frame.
        new GameObject("SystemText_3").AddComponent<Text>();
        EM_EggMove egg = Closed("Egg").AddComponent<EM_EggMove>();

        // Five NPCs shared by both deal panels, each drawn by a child sprite.
        for (int i = 0; i < eggDeal.eDP_Npc.Length; i++)
        {
            // The loop length comes from EggDeal's NPC array, so EggDealPlus's array must be at
            // least as long.
            GameObject npc = Closed("Npc_" + (i + 1));
            GameObject sprite = Child(npc, "Sprite");
            sprite.AddComponent<SpriteRenderer>();
            sprite.AddComponent<EM_CharAnimationController>();
            eggDeal.eDP_Npc[i] = npc;
            eggDealPlus.eDP_Npc[i] = npc;
        }

        // The links between managers and the numbers the scene holds.
        gameManager.eggMoneyQuitPanel = quitPanel;
        gameManager.goldEggCount_Text_GO = Child(gameManager.gameObject, "goldEggCount_Text_GO");
        gameManager.goldEggCount_Text_GO.AddComponent<Text>();
        gameManager.systemTextPopUp_GO = systemTextPopUp.gameObject;
        gameManager.chickenEggCurve = curve;
        gpgs.eM_ParseManager_GO = parseManager.gameObject;
        parseManager.top10Board_Panel_GO = top10Board;
        parseManager.eM_GameManager_GO = gameManager.gameObject;
        store.eM_GameManager = gameManager.gameObject;
        couponPanel.eM_ParseManger_GO = parseManager.gameObject;
        couponPanel.eM_GameManager_GO = gameManager.gameObject;
        stampEvent.eM_GameManager_GO = gameManager.gameObject;
        feverMode.eM_SoundManager = soundManager.gameObject;
        feverMode.lifeTime = 10f;
        systemTextPopUp.lifeTime = 3f;
        miniGame1.eggDealPlusPanel = eggDealPlus.gameObject;
        egg.curve = curve;

        // The component list is fixed before the loop, so blanks created during it are not filled
        // in turn; fields linked above are already set and keep their values.
        foreach (MonoBehaviour behaviour in GameObject.all.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
        {
            // The parse manager's blanks hang under the Top10 board, so they open and close with
            // it; every other behaviour's blanks hang under its own object.
            FillBlanks(behaviour, behaviour == parseManager ? top10Board : behaviour.gameObject);
        }
        // This must follow FillBlanks: eggMoneyText only exists as a blank after that pass, and
        // fever mode's own blank moneyText is replaced so both show the same Text.
        feverMode.moneyText = gameManager.eggMoneyText;
        // The sliders are blanks too, so their handle children can only be added here.
        Child(eggDeal.eggSlider.gameObject, "EggHandle");
        Child(eggDealPlus.eggSlider.gameObject, "EggHandle");

        // The managers open in this fixed order, after all wiring; panels and mini games stay
        // closed for game code to open.
        foreach (MonoBehaviour manager in new MonoBehaviour[] { dataManager, gameManager, soundManager, gpgs, parseManager, adsShow, chartboost, vungle, oneSignal, forceQuit, store })
        {
            manager.gameObject.SetActive(true);
        }
        egg.gameObject.SetActive(true);
    }

    static GameObject Closed(string name)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.SetActive(false);
        return gameObject;
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    /// <summary>Gives each empty public UI field (and each empty slot of a UI array) a blank object
    /// under parent named after the field.</summary>
    static void FillBlanks(MonoBehaviour behaviour, GameObject parent)
    {
        // Only public instance fields are filled; properties and non-public fields are left alone.
        foreach (FieldInfo field in behaviour.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            // A null array stays null; in an existing array each null slot gets a blank named
            // field_index, e.g. eDP_Npc_2 for the third slot.
            if (field.FieldType.IsArray && field.GetValue(behaviour) is Array array)
            {
                for (int i = 0; i < array.Length; i++)
                {
                    array.SetValue(array.GetValue(i) ?? Blank(field.FieldType.GetElementType(), field.Name + "_" + i, parent), i);
                }
            }
            else
            {
                // Value-type fields are never null, so they are written back unchanged; a null
                // field of an unsupported type is set to null again.
                field.SetValue(behaviour, field.GetValue(behaviour) ?? Blank(field.FieldType, field.Name, parent));
            }
        }
    }

    static object Blank(Type type, string name, GameObject parent)
    {
        // Sprites and audio clips get a bare instance, with no object in the scene.
        if (type == typeof(Sprite) || type == typeof(AudioClip))
        {
            return Activator.CreateInstance(type);
        }
        // The type must match exactly: a field typed as a subclass of these, or as Component,
        // stays null.
        if (type != typeof(GameObject) && !new[] { typeof(Text), typeof(Slider), typeof(Button), typeof(AudioSource) }.Contains(type))
        {
            return null;
        }
        GameObject blank = Child(parent, name);
        if (type == typeof(GameObject))
        {
            return blank;
        }
        Component component = (Component)Activator.CreateInstance(type);
        component.gameObject = blank;
        blank.components.Add(component);
        return component;
    }
}
