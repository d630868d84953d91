/*
 * After a skill box initialises, hides its unimplemented marker when the box shows skill 1074.
 */
using HarmonyLib;
using Oc.Skills;
using UnityEngine;

namespace UnLockTresureHunter
{
    [HarmonyPatch(typeof(OcUI_SkillBox), "Init")]
    internal class SkillInit
    {
        private static void Postfix(OcUI_SkillBox __instance, GameObject ___unimplementedDisplay)
        {
            if (__instance.Skill.ID == 1074)
            {
                ___unimplementedDisplay.SetActive(false);
            }
        }
    }
}
