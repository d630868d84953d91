/*
 * Checks that ResetAllSkills, whose game body is empty here, sets every skill in the manager's
 * private skillList to level 0 with no assigned points.
 */
using HarmonyLib;
using Oc.Skills;
using Xunit;

namespace UnLockTresureHunter.Tests
{
    public class SoSkillDataList_MyPatchTests
    {
        [Fact]
        public void ResetAllSkillsResetsEverySkillOfTheList()
        {
            Plugin.Start();
            OcSkillManager manager = new OcSkillManager();
            SoSkillDataList skillList = new SoSkillDataList { Skills = new[] { new OcSkill { Level = 3, AssignedSP = 1 }, new OcSkill { Level = 5, AssignedSP = 2 } } };
            Traverse.Create(manager).Field("skillList").SetValue(skillList);
            manager.ResetAllSkills();
            Assert.All(skillList.Skills, skill => Assert.Equal((0, 0), (skill.Level, skill.AssignedSP)));
        }
    }
}
