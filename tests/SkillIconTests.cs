/*
 * Checks the skill box patches. ShowBox runs Init and then SetIconForPv as the game does, passing
 * the same 32x32 sprite for both icons, and private fields are read through Traverse. Skill 1074
 * must get one plug-in sprite in every icon slot and a hidden overlay, other skills keep the
 * game's sprite, and IconGenerator must throw for a PNG that does not exist.
 */
using System.IO;
using HarmonyLib;
using Oc.Skills;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace UnLockTresureHunter.Tests
{
    public class SkillIconTests
    {
        private readonly Sprite gameIcon = Sprite.Create(new Texture2D(32, 32), new Rect(0f, 0f, 32f, 32f), Vector2.zero);

        public SkillIconTests() => Plugin.Start();

        private static T Field<T>(OcUI_SkillBox box, string name) => Traverse.Create(box).Field(name).GetValue<T>();

        private OcUI_SkillBox ShowBox(int id)
        {
            OcUI_SkillBox box = new OcUI_SkillBox();
            box.Init(new OcSkill { ID = id });
            box.SetIconForPv(gameIcon, gameIcon);
            return box;
        }

        [Fact]
        public void Skill1074ShowsThePluginsIconEverywhereAndNoOverlay()
        {
            OcUI_SkillBox box = ShowBox(1074);
            Sprite icon = box.pvIcon;
            // The placeholder PNG is 64x64; the plug-in asks for 100x100 and gets the PNG's size.
            Assert.Equal(new Rect(0f, 0f, 64f, 64f), icon.rect);
            // pvIconGary, iconImage and iconLock must all hold the very same sprite object, not
            // just one of equal size.
            Assert.Same(icon, box.pvIconGary);
            Assert.Same(icon, Field<Image>(box, "iconImage").sprite);
            Assert.Same(icon, Field<Image>(box, "iconLock").sprite);
            Assert.False(Field<GameObject>(box, "unimplementedDisplay").activeSelf);
        }

        [Fact]
        public void OtherSkillsKeepTheGamesIcons()
        {
            OcUI_SkillBox box = ShowBox(1001);
            Assert.Same(gameIcon, box.pvIcon);
            Assert.Same(gameIcon, Field<Image>(box, "iconImage").sprite);
            Assert.Same(gameIcon, Field<Image>(box, "iconLock").sprite);
        }

        [Theory]
        [InlineData(1074, false)]
        [InlineData(1001, true)]
        public void InitHidesOnlySkill1074sOverlay(int id, bool overlayShown)
        {
            OcUI_SkillBox box = new OcUI_SkillBox();
            box.Init(new OcSkill { ID = id });
            // The game's Init turns the overlay on, so false here can only come from the patch.
            Assert.Equal(overlayShown, Field<GameObject>(box, "unimplementedDisplay").activeSelf);
        }

        [Fact]
        public void IconGeneratorThrowsWhenThePngIsMissing()
        {
            Assert.Throws<FileNotFoundException>(() => new IconGenerator().GetSprite("BepInEx/plugins/Resources/missing.png", 100, 100));
        }
    }
}
