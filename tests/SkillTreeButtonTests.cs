/*
 * Checks the RefreshButton patch. Each test gives a new detail panel a skill through its private
 * field, sets the player's skill points, and reads which of the five buttons are active. The
 * game's RefreshButton body is empty and every button starts active and interactable, so what is
 * hidden or disabled comes from the patch.
 */
using System.Linq;
using HarmonyLib;
using Oc;
using Oc.Skills;
using UnityEngine.UI;
using Xunit;

namespace UnLockTresureHunter.Tests
{
    public class SkillTreeButtonTests
    {
        private static readonly string[] buttons = { "assignButton", "levelupButton", "noSkillPointButton", "maxLevelButton", "comingSoonButton" };

        public SkillTreeButtonTests() => Plugin.Start();

        private static Traverse Refresh(OcSkill skill, int skillPoint)
        {
            // Skill points live on the OcPlMaster singleton, so they are set before the refresh
            // reads them.
            OcPlMaster.Inst.SkillCtrl.SkillPoint = skillPoint;
            OcUI_NewSkillTree_Detail detail = new OcUI_NewSkillTree_Detail();
            Traverse panel = Traverse.Create(detail);
            panel.Field("skill").SetValue(skill);
            detail.RefreshButton();
            return panel;
        }

        private static Button Button(Traverse panel, string name) => panel.Field(name).GetValue<Button>();

        private static string[] Shown(Traverse panel) => buttons.Where(name => Button(panel, name).gameObject.activeSelf).ToArray();

        [Fact]
        public void TreasureHuntingOnePointFromItsNextLevelShowsOnlyLevelUp()
        {
            OcSkill skill = new OcSkill { SkillItem = { PassiveSkillType = OcPlPassiveSkillType.TreasureHunting }, Level = 1, MaxLevel = 5, LevelUpCost = 3, AssignedSP = 2 };
            Traverse panel = Refresh(skill, 3);
            // Two of three points are assigned and 3 are available, so only Level Up may remain
            // visible.
            Assert.Equal(new[] { "levelupButton" }, Shown(panel));
            Assert.True(Button(panel, "assignButton").interactable);
            Assert.True(Button(panel, "levelupButton").interactable);
        }

        [Theory]
        [InlineData(OcPlPassiveSkillType.None, 0, false, 3, 1, 0, "comingSoonButton", false)]
        [InlineData(OcPlPassiveSkillType.None, 1, true, 3, 1, 3, "assignButton", false)]
        [InlineData(OcPlPassiveSkillType.TreasureHunting, 0, false, 0, 1, 0, "noSkillPointButton", true)]
        [InlineData(OcPlPassiveSkillType.TreasureHunting, 0, false, 3, 5, 0, "maxLevelButton", true)]
        [InlineData(OcPlPassiveSkillType.TreasureHunting, 0, false, 3, 1, 0, "assignButton", true)]
        public void RefreshShowsOneButtonForEachCase(OcPlPassiveSkillType type, int status, bool locked, int skillPoint, int level, int assignedSP, string shown, bool clickable)
        {
            OcSkill skill = new OcSkill { SkillItem = { Status = status, PassiveSkillType = type }, IsLocked = locked, Level = level, MaxLevel = 5, LevelUpCost = 3, AssignedSP = assignedSP };
            Traverse panel = Refresh(skill, skillPoint);
            Assert.Equal(new[] { shown }, Shown(panel));
            Assert.Equal(clickable, Button(panel, "assignButton").interactable);
            Assert.Equal(clickable, Button(panel, "levelupButton").interactable);
        }
    }
}
