/*
 * BepInEx plugin entry point that applies every Harmony patch class in this assembly once Unity
 * calls Start.
 */
using BepInEx;
using HarmonyLib;

namespace UnLockTresureHunter
{
    [BepInPlugin("example.plugin.Craftpia.UnlockTresureHunter", "Unlock_TresureHunter", "1.1")]
    [BepInProcess("Craftopia.exe")]
    public class IroIro : BaseUnityPlugin
    {
        private void Start()
        {
            new Harmony("example.plugin.Craftpia.UnlockTresureHunter").PatchAll();
        }
    }
}
