/*
 * Replaces the icon setup for the skill box of skill 1074 with a sprite loaded from a PNG file.
 * The Prefix sets both stored icons, the shown image and the lock image to that one sprite, hides
 * the unimplemented marker and skips the original; every other skill runs the original.
 */
using HarmonyLib;
using Oc;
using Oc.Skills;
using UnityEngine;
using UnityEngine.UI;

namespace UnLockTresureHunter
{
    [HarmonyPatch(typeof(OcUI_SkillBox), "SetIconForPv")]
    internal class SkillIcon
    {
        private static Sprite iconSprite;

        private static bool Prefix(OcUI_SkillBox __instance, Sprite skillIcon, Sprite lockIcon, Image ___iconFrame, Image ___iconImage, Image ___iconLock, GameObject ___unimplementedDisplay)
        {
            if (__instance.Skill.ID == 1074)
            {
                // This relative path is resolved against the process's working directory.
                var iconPath = "BepInEx/plugins/Resources/pics3227.png";

                // The file is read and the texture built once; later calls reuse the sprite.
                if (!iconSprite)
                {
                    iconSprite = new IconGenerator().GetSprite(iconPath, 100, 100);
                }
                __instance.pvIcon = iconSprite;
                __instance.pvIconGary = iconSprite;
                ___iconImage.sprite = __instance.pvIcon;
                ___iconLock.sprite = iconSprite;
                ___unimplementedDisplay.SetActive(false);
                return false;
            }
            return true;
        }
    }
}
