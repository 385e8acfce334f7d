/*
 * Central string constants shared across the game: resource paths loaded by name, keys for the
 * model and views, and event names passed between components, plus a grid-cell type enum and a
 * pooling interface. Other code finds assets, views and handlers by these exact strings, so
 * changing a value here changes what it matches.
 */
using UnityEngine;

// Constants

public static class Consts 
{
    // Configure
    public const string NumberValueOfSpriteConfigFile = "GameStaticData/NumberValueOfSprite";
    public const string LetterValueOfTextConfigFile = "GameStaticData/LetterValueOfText";

    // Resources
    public const string NumberValueOfSpriteLocation = "Spites/NumberValueSprites";
    public const string LevelsConfigFile = "Levels/Level";




    /// <summary>
    /// These hold single folder names with no slashes, unlike the slash-separated paths above, so
    /// any code that uses them has to join them with other segments to form a full resource path.
    /// </summary>
    public const string WordsLibarayDir = "WordsLibaray";
    public const string CET6Dir = "CET6";
    public const string zkDir = "zk";
    public const string MusicResourceDir = "Sounds";
    public const string BgMusicResourceDir = "BgMusic";
    public const string EffectMusicResourceDir = "EffectMusic";
    public const string SpitesResourceDir = "Spites";

    // Models
    public const string M_GameModel = "GameModel";
    /// <summary>
    /// Each V_ value is a view name written exactly as it appears; RegisterRequest, for example,
    /// looks up a GameObject named "UILogin" directly.
    /// </summary>
    public const string V_UILoading = "UILoading";
    public const string V_UILogin = "UILogin";
    public const string V_UIStart = "UIStart";
    public const string V_UIGame = "UIGame";
    public const string V_UIRating = "UIRating";
    public const string V_Spawner = "Spawner";
    public const string V_PlayManager = "PlayManager";
    public const string V_DevelopManager = "DevelopManager";
    public const string V_Setting = "Setting";
    

    // Cmd Events
    public const string AnswerObject = "Rats";

    public const string E_StartUp = "StartUp";
    public const string E_StartLevel = "StartLevel";
    public const string E_EnterScene = "EnterScene";
    public const string E_ExitScene = "ExitScene";

    public const string E_ChangeLetter = "ChangeLetter";
    public const string E_InitBG = "InitBG";
    public const string E_InitWord = "InitWord";
    public const string E_QuestionBackgroundWordText = "QuestionBackgroundWordText";
    public const string E_CheckLetter = "CheckLetter";
    public const string E_Clear = "Clear";

    public const string E_ChangeDifficulty = "ChangeDifficulty";

    public const string E_ChangeBackgroundMusic = "ChangeBackgroundMusic";
    public const string E_ChangeEffectMusic = "ChangeEffectMusic";
    public const string E_InitSDK = "InitSDK";
    public const string E_PreLoadCommand = "PreLoad";
    public const string E_ShowAdCommand = "ShowAd";
    /// <summary>
    /// RewardVideoAdListener sends this event with "success" after a reward and with "failed" when
    /// an ad closes without one.
    /// </summary>
    public const string E_Reborn = "Reborn";

    //Prefab路径及资源
    public const string GridPrefabName = "Grid";

    public const string EmptyGameNumberPrefabName = "GameNumber_Empty";
    public const string NormalGameNumberPrefabName = "GameNumber_Normal";

    public const string LetterPrefabName = "Letter";
    /// <summary>
    /// The letter, normal-number and mask prefab folders all share the value "Prefabs", so all
    /// three prefabs are looked up in one folder.
    /// </summary>
    public const string LetterPrefabResourceDir ="Prefabs";

    public const string NormalGameNumberPrefabDir="Prefabs";

    public const string MaskPrefabResourceDir = "Prefabs";
    public const string MaskPrefabName = "Mask";
}

//Enums
// The enum about gameNumberType.
public enum GameNumberType { EMPTY, NORMAL, COUNT }

//Uitilies Interfaces


// Interface for Poolable
public interface IReusable
{
    void OnSpawn();
    void OnUnspawn();
}
