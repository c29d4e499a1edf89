/*
 * Drives the in-game tutorial panels from the shared LoopHandler.howToTextsNeededList, whose
 * entries the code tests for 0, 1 and 2. An entry of 1 marks a panel due to show, and Clear turns
 * it into 2 once the panel is dismissed. Init opens the first panel marked 1. Clear marks it 2,
 * saves that in PlayerPrefs, hides it and reports whether no entry is still 1, raising
 * LoopHandler.needHowToPlayPause when one is. When every entry is 2, the tutorial is switched off
 * and that is saved. LoadInGameAssets and UnloadInGameAssets set and remove the panel textures
 * while the tutorial is on. Awake shifts hand images on 4:3 screens.
 */
using System;

[Serializable]
public class HowToPlayManager : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Index of the panel Init opened, used in both howToTransformList and howToTextsNeededList, or
    /// -1 when none is open; Clear consumes it and resets it to -1.
    /// </summary>
    [UnityEngine.HideInInspector]
    public int currentHowToID = -1;
    /// <summary>
    /// Panels are indexed in step with LoopHandler.howToTextsNeededList, so this array needs at
    /// least as many entries as that list.
    /// </summary>
    public UnityEngine.Transform[] howToTransformList;
    /// <summary>
    /// Frame backgrounds that get the UIFrame texture on load and none on unload; their entries are
    /// used without a null check.
    /// </summary>
    public UnityEngine.MeshRenderer[] bgRendererList;
    /// <summary>
    /// Each of the fourteen element renderers is optional, because each is null-checked before its
    /// shared material is touched.
    /// </summary>
    public UnityEngine.MeshRenderer element01Renderer;
    public UnityEngine.MeshRenderer element02Renderer;
    public UnityEngine.MeshRenderer element03Renderer;
    public UnityEngine.MeshRenderer element04Renderer;
    public UnityEngine.MeshRenderer element05Renderer;
    public UnityEngine.MeshRenderer element06Renderer;
    public UnityEngine.MeshRenderer element07Renderer;
    public UnityEngine.MeshRenderer element08Renderer;
    public UnityEngine.MeshRenderer element09Renderer;
    public UnityEngine.MeshRenderer element10Renderer;
    public UnityEngine.MeshRenderer element11Renderer;
    public UnityEngine.MeshRenderer element12Renderer;
    public UnityEngine.MeshRenderer element13Renderer;
    public UnityEngine.MeshRenderer element14Renderer;

    public virtual void Awake()
    {
        // scaleFactorX is the screen aspect ratio relative to 3:2; for example 4:3 gives 1.333 / 1.5 =
        // 0.889, then 0.97 makes it about 0.862.
        float screenAR = LoopHandler.xWidth / LoopHandler.yHeight;
        float scaleFactorX = screenAR / LoopHandler.SCREEN_AR_3_2;
        // Only the 4:3 branch changes the correction to 0.97; every other listed ratio, and any
        // unlisted one, keeps 1.
        float scaleFactorCorrection = 1f;
        if (LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_3_2)
        {
            scaleFactorCorrection = 1f;
        }
        else
        {
            if (LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_4_3)
            {
                scaleFactorCorrection = 0.97f;
            }
            else
            {
                if (LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_16_10)
                {
                    scaleFactorCorrection = 1f;
                }
                else
                {
                    if (LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_5_3)
                    {
                        scaleFactorCorrection = 1f;
                    }
                    else
                    {
                        if (LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_5_3_B)
                        {
                            scaleFactorCorrection = 1f;
                        }
                        else
                        {
                            if (LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_16_9)
                            {
                                scaleFactorCorrection = 1f;
                            }
                            else
                            {
                                if (LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_9_5)
                                {
                                    scaleFactorCorrection = 1f;
                                }
                            }
                        }
                    }
                }
            }
        }
        scaleFactorX *= scaleFactorCorrection;
        // The positions are changed only on 4:3 devices. Every descendant named Img_Hand has its
        // local x multiplied by scaleFactorX; for example, x = 0.5 becomes about 0.43 with the
        // 0.862 factor.
        if (LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_4_3)
        {
            for (int i = 0; i < howToTransformList.Length; i++)
            {
                UnityEngine.Transform panel = howToTransformList[i];
                // Passing true also returns inactive transforms, so hands under panels that are
                // currently switched off are moved too.
                UnityEngine.Component[] componentsInChildren = panel.GetComponentsInChildren(typeof(UnityEngine.Transform), true);
                if (componentsInChildren != null)
                {
                    for (int j = 0; j < componentsInChildren.Length; j++)
                    {
                        UnityEngine.Component child = componentsInChildren[j];
                        if (child.gameObject.name == "Img_Hand")
                        {
                            UnityEngine.Vector3 localPosition = child.transform.localPosition;
                            localPosition.x = child.transform.localPosition.x * scaleFactorX;
                            child.transform.localPosition = localPosition;
                        }
                    }
                }
            }
        }
    }

    public virtual void LoadInGameAssets()
    {
        int i = 0;
        bool needTextures = false;
        // Textures are loaded only when at least one entry is still 0; if every entry is 1 or 2,
        // nothing is loaded.
        for (i = 0; i < LoopHandler.howToTextsNeededList.Length; i++)
        {
            if (LoopHandler.howToTextsNeededList[i] == 0)
            {
                needTextures = true;
                break;
            }
        }
        if (LoopHandler.enableHowToPlay == 1)
        {
            if (needTextures)
            {
                // Setting the texture on sharedMaterial changes it for every renderer that uses
                // the same material, not just this one.
                if (element01Renderer != null)
                {
                    element01Renderer.sharedMaterial.mainTexture = (UnityEngine.Resources.Load("UI/UserInterface_Menu/ui_ShopItemButtonKitHealth") as UnityEngine.Texture);
                }
                if (element02Renderer != null)
                {
                    element02Renderer.sharedMaterial.mainTexture = (UnityEngine.Resources.Load("UI/UserInterface_Menu/ui_ShopItemButtonKitPowers") as UnityEngine.Texture);
                }
                if (element03Renderer != null)
                {
                    element03Renderer.sharedMaterial.mainTexture = (UnityEngine.Resources.Load("UI/UserInterface_Menu/ui_ShopItemButtonKitMoney") as UnityEngine.Texture);
                }
                if (element04Renderer != null)
                {
                    element04Renderer.sharedMaterial.mainTexture = (UnityEngine.Resources.Load("UI/UserInterface_Menu/ui_ShopItemButtonKitScore") as UnityEngine.Texture);
                }
                if (element05Renderer != null)
                {
                    element05Renderer.sharedMaterial.mainTexture = (UnityEngine.Resources.Load("UI/UserInterface_Menu/hand_256") as UnityEngine.Texture);
                }
                if (element06Renderer != null)
                {
                    element06Renderer.sharedMaterial.mainTexture = (UnityEngine.Resources.Load("UI/UserInterface_InGame/Targets/ui_GunsightPistol") as UnityEngine.Texture);
                }
                if (element07Renderer != null)
                {
                    element07Renderer.sharedMaterial.mainTexture = (UnityEngine.Resources.Load("UI/UserInterface_Menu/") as UnityEngine.Texture);
                }
                if (element08Renderer != null)
                {
                    element08Renderer.sharedMaterial.mainTexture = (UnityEngine.Resources.Load("UI/UserInterface_Menu/") as UnityEngine.Texture);
                }
                if (element09Renderer != null)
                {
                    element09Renderer.sharedMaterial.mainTexture = (UnityEngine.Resources.Load("UI/UserInterface_Menu/") as UnityEngine.Texture);
                }
                if (element10Renderer != null)
                {
                    element10Renderer.sharedMaterial.mainTexture = (UnityEngine.Resources.Load("UI/UserInterface_Menu/") as UnityEngine.Texture);
                }
                if (element11Renderer != null)
                {
                    element11Renderer.sharedMaterial.mainTexture = (UnityEngine.Resources.Load("UI/UserInterface_Menu/") as UnityEngine.Texture);
                }
                if (element12Renderer != null)
                {
                    element12Renderer.sharedMaterial.mainTexture = (UnityEngine.Resources.Load("UI/UserInterface_Menu/") as UnityEngine.Texture);
                }
                if (element13Renderer != null)
                {
                    element13Renderer.sharedMaterial.mainTexture = (UnityEngine.Resources.Load("UI/UserInterface_Menu/") as UnityEngine.Texture);
                }
                if (element14Renderer != null)
                {
                    element14Renderer.sharedMaterial.mainTexture = (UnityEngine.Resources.Load("UI/UserInterface_Menu/") as UnityEngine.Texture);
                }
                // One frame texture is loaded and assigned to every background renderer.
                UnityEngine.Texture2D frameTexture = (UnityEngine.Texture2D)UnityEngine.Resources.Load("UI/UserInterface_Menu/UIFrame");
                for (int j = 0; j < bgRendererList.Length; j++)
                {
                    UnityEngine.MeshRenderer mR = bgRendererList[j];
                    mR.sharedMaterial.mainTexture = frameTexture;
                }
            }
        }
    }

    public virtual void UnloadInGameAssets()
    {
        // Unloading depends only on enableHowToPlay and not on the entry states. Once Clear has
        // turned the tutorial off, this method does nothing.
        if (LoopHandler.enableHowToPlay == 1)
        {
            if (element01Renderer != null)
            {
                element01Renderer.sharedMaterial.mainTexture = null;
            }
            if (element02Renderer != null)
            {
                element02Renderer.sharedMaterial.mainTexture = null;
            }
            if (element03Renderer != null)
            {
                element03Renderer.sharedMaterial.mainTexture = null;
            }
            if (element04Renderer != null)
            {
                element04Renderer.sharedMaterial.mainTexture = null;
            }
            if (element05Renderer != null)
            {
                element05Renderer.sharedMaterial.mainTexture = null;
            }
            if (element06Renderer != null)
            {
                element06Renderer.sharedMaterial.mainTexture = null;
            }
            if (element07Renderer != null)
            {
                element07Renderer.sharedMaterial.mainTexture = null;
            }
            if (element08Renderer != null)
            {
                element08Renderer.sharedMaterial.mainTexture = null;
            }
            if (element09Renderer != null)
            {
                element09Renderer.sharedMaterial.mainTexture = null;
            }
            if (element10Renderer != null)
            {
                element10Renderer.sharedMaterial.mainTexture = null;
            }
            if (element11Renderer != null)
            {
                element11Renderer.sharedMaterial.mainTexture = null;
            }
            if (element12Renderer != null)
            {
                element12Renderer.sharedMaterial.mainTexture = null;
            }
            if (element13Renderer != null)
            {
                element13Renderer.sharedMaterial.mainTexture = null;
            }
            if (element14Renderer != null)
            {
                element14Renderer.sharedMaterial.mainTexture = null;
            }
            for (int i = 0; i < bgRendererList.Length; i++)
            {
                UnityEngine.MeshRenderer mR = bgRendererList[i];
                mR.sharedMaterial.mainTexture = null;
            }
        }
    }

    public virtual void Init()
    {
        // Only the lowest-indexed entry equal to 1 is shown. If no entry is 1, no panel opens and
        // currentHowToID keeps its previous value.
        for (int i = 0; i < LoopHandler.howToTextsNeededList.Length; i++)
        {
            if (LoopHandler.howToTextsNeededList[i] == 1)
            {
                howToTransformList[i].gameObject.SetActive(true);
                currentHowToID = i;
                break;
            }
        }
    }

    public virtual bool Clear()
    {
        // The entry must still be 1, so a repeated call with nothing open, or one whose entry has
        // changed, saves nothing.
        if (currentHowToID != -1 && LoopHandler.howToTextsNeededList[currentHowToID] == 1)
        {
            LoopHandler.howToTextsNeededList[currentHowToID] = 2;
            // The key is built from the index; for example, index 3 is stored under "howTo3-show"
            // with the value 2.
            UnityEngine.PlayerPrefs.SetInt(("howTo" + currentHowToID) + "-show", LoopHandler.howToTextsNeededList[currentHowToID]);
            howToTransformList[currentHowToID].gameObject.SetActive(false);
            currentHowToID = -1;
        }
        bool nonePending = true;
        bool allSeen = true;
        // The scan stops at the first entry still marked 1, which also rules out allSeen;
        // otherwise any 0 rules it out. Entries {2,0,2} give nonePending true and allSeen false,
        // while {2,2,2} give both true.
        for (int i = 0; i < LoopHandler.howToTextsNeededList.Length; i++)
        {
            if (LoopHandler.howToTextsNeededList[i] == 1)
            {
                nonePending = false;
                allSeen = false;
                // This method only ever sets the pause flag to true and never clears it.
                LoopHandler.needHowToPlayPause = true;
                break;
            }
            if (LoopHandler.howToTextsNeededList[i] == 0)
            {
                allSeen = false;
            }
        }
        // With every entry at 2, enableHowToPlay becomes 0 and is saved under "howToOn", after
        // which LoadInGameAssets and UnloadInGameAssets do nothing.
        if (allSeen)
        {
            LoopHandler.enableHowToPlay = 0;
            UnityEngine.PlayerPrefs.SetInt("howToOn", LoopHandler.enableHowToPlay);
        }
        // True means no panel is waiting to be shown.
        return nonePending;
    }

    public virtual void Main()
    {
    }
}
