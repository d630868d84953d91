using System.Reflection;
using HarmonyLib;
using Oc;
using Oc.Skills;
using Xunit;

// The stand-ins' singletons are shared by all tests.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace UnLockTresureHunter.Tests
{
    // Unity calls IroIro's Start once for the whole run, as the game does; a second PatchAll would
    // stack the patches.
    internal static class Plugin
    {
        static Plugin() => Traverse.Create(new IroIro()).Method("Start").GetValue();

        internal static void Start() { }
    }

    public class StartTests
    {
        [Fact]
        public void StartPatchesTheGamesMethodsUnderThePluginsHarmonyId()
        {
            Plugin.Start();
            MethodBase[] patched =
            {
                AccessTools.DeclaredMethod(typeof(OcGimmick_TreasureBox), "doComplete"),
                AccessTools.Method(typeof(OcUI_SkillBox), "SetIconForPv"),
                AccessTools.Method(typeof(OcUI_SkillBox), "Init"),
                AccessTools.Method(typeof(OcUI_NewSkillTree_Detail), "RefreshButton"),
                AccessTools.Method(typeof(OcSkillManager), "ResetAllSkills"),
            };
            foreach (MethodBase method in patched)
            {
                Assert.Contains("example.plugin.Craftpia.UnlockTresureHunter", Harmony.GetPatchInfo(method).Owners);
            }
        }
    }
}
