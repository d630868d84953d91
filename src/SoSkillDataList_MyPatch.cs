/*
 * Replaces the skill manager's reset of all skills with a ResetSkills call on every skill returned
 * by the private skill list's GetAll, skipping the original method.
 */
using HarmonyLib;
using Oc;
using Oc.Skills;
using UnityEngine;

namespace UnLockTresureHunter
{
    [HarmonyPatch(typeof(OcSkillManager), "ResetAllSkills")]
    internal class SoSkillDataList_MyPatch
    {
        private static bool Prefix()
        {
            return false;
        }

        private static void Postfix(OcSkillManager __instance)
        {
            __instance.ResetSkills(Traverse.Create(__instance).Field("skillList").Method("GetAll").GetValue<OcSkill[]>());
        }
    }
}
