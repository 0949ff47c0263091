/*
 * Drives PersonalisationHMIDataManager in the same order Program does: Build, then BuildMyMenu,
 * then edits. Each test gets its own temporary copy of DataModel.xml, kernel and manager, so a
 * test that writes through Apply or changes attributes never touches the sample file or another
 * test. Dispose deletes the copy. Results are read back through the trees, GetMyMenuList and
 * ParameterTool. The helpers flatten them to strings such as "position:code (rank)" or parameter
 * ids.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ArchitectureLayer.Architecture;
using Nano3FunctionsTools;
using Nano3Personalisation;
using Xunit;

namespace Nano3Personalisation.Tests
{
    /// <summary>
    /// Tests of PersonalisationHMIDataManager, used as the host uses it, on a temporary copy of
    /// the sample data model.
    /// </summary>
    public class PersonalisationHMIDataManagerTests : IDisposable
    {
        private string m_Path;
        private IKernel m_Kernel;
        private PersonalisationHMIDataManager m_Manager;

        public PersonalisationHMIDataManagerTests()
        {
            // GetTempFileName creates an empty file, so File.Copy must be allowed to overwrite it.
            m_Path = Path.GetTempFileName();
            File.Copy("DataModel.xml", m_Path, true);
            // The kernel reads the file now, so a later change to the file needs a new Kernel to
            // be seen.
            m_Kernel = new Kernel(m_Path);
            m_Manager = new PersonalisationHMIDataManager(m_Kernel);
        }

        public void Dispose()
        {
            File.Delete(m_Path);
        }

        private HMINode BuildBoth()
        {
            HMINode Root = m_Manager.Build();
            m_Manager.BuildMyMenu();
            return Root;
        }

        private static string[] Texts(HMINode Node)
        {
            // Takes only direct children, in their order, so the expected arrays check the sort as
            // well.
            return Node.Nodes.Cast<HMINode>().Select(n => n.Text).ToArray();
        }

        private string[] MyMenuTexts()
        {
            return m_Manager.GetMyMenuList().Select(d => d.GetMyMenuPos() + ":" + HMIData.BuildMyMenuText(d)).ToArray();
        }

        private string[] RamMyMenu()
        {
            return ParameterTool.GetGroup(PersonalisationCte.GetGroupTVMenuMyMenu(), m_Kernel).GetParameters().Select(p => p.Id).ToArray();
        }

        private string Attribute(string config, string paramId, string attribute)
        {
            // ParameterTool.GetAttribute returns null when the parameter or attribute is missing,
            // so AsString then throws and the test fails.
            return ParameterTool.GetAttribute(config, paramId, attribute, m_Kernel).AsString();
        }

        #region Operations

        [Fact]
        public void Build_GivesSortedTreeWithMenuNamesAndSharedLeaves()
        {
            HMINode Root = m_Manager.Build();

            // The children of the root come out in this order.
            Assert.Equal(new[] { "FullConfigTree", "Motor", "HMI/M20" }, Texts(Root));
            HMINode Motor = Root.FindHMI("Menu_M10");
            // The leaves come out by rank, 11, 12, 13.
            Assert.Equal(new[] { "P02 (11)", "P03 (12)", "P01 (13)" }, Texts(Motor));
            Assert.True(Motor.FindHMI(12).ParamStatusPty.IsHidden());
            HMINode M20 = Root.FindHMI("Menu_M20");
            Assert.Equal(new[] { "Default", "P02 (21)", "P04 (22)" }, Texts(M20));
            // "Default" is the first child of M20 and is not marked shared.
            Assert.False(((HMINode)M20.Nodes[0]).IsShared());
            // For the P02 leaf at rank 21 the test expects three shared items.
            Assert.Equal(3, m_Manager.GetSharedItems(M20.FindHMI(21)).Count);
        }

        [Fact]
        public void BuildMyMenu_TakesFullConfigTreeAndLoadsSlots()
        {
            HMINode Root = m_Manager.Build();
            HMINode RootMyMenu = m_Manager.BuildMyMenu();

            Assert.Equal("FullConfigTree", RootMyMenu.Name);
            // After BuildMyMenu, FullConfigTree can no longer be found in the visibility tree.
            Assert.Null(Root.FindHMI("FullConfigTree"));
            Assert.Equal(new[] { "0:P02 (21)", "1:P01 (13)", "2:P03 (12)" }, MyMenuTexts());
        }

        [Fact]
        public void InitMyMenuParamList_RebuildsRamMyMenuGroup()
        {
            BuildBoth();
            m_Manager.InitMyMenuParamList();

            // The list has three entries, yet the group is expected to hold only P02 and P01.
            Assert.Equal(new[] { "P02", "P01" }, RamMyMenu());
        }

        [Fact]
        public void MyMenuEdition_AddSwapRemove()
        {
            HMINode Root = BuildBoth();
            HMIData P04 = Root.FindHMI(22).ParamStatusPty;

            // Position 3 is right after the three loaded entries. The swap then exchanges P02 and
            // P04.
            Assert.True(m_Manager.Add(P04, 3));
            Assert.True(m_Manager.SwapMyMenuElement(0, 3));
            Assert.Equal(new[] { "0:P04 (22)", "1:P01 (13)", "2:P03 (12)", "3:P02 (21)" }, MyMenuTexts());
            // Removing position 1 moves the later entries down, so positions stay 0, 1, 2.
            m_Manager.Remove(new List<int> { 1 });
            Assert.Equal(new[] { "0:P04 (22)", "1:P03 (12)", "2:P02 (21)" }, MyMenuTexts());
            m_Manager.RemoveAll();
            Assert.Empty(m_Manager.GetMyMenuList());
            Assert.False(P04.IsInMyMenu());
        }

        [Fact]
        public void Visibility_HideAllAndShowAll()
        {
            HMINode Root = BuildBoth();

            m_Manager.HideAll();
            Assert.True(Root.FindHMI("Menu_M20").FindHMI(21).ParamStatusPty.IsHidden());
            Assert.True(Root.FindHMI("Menu_M10").ParamStatusPty.IsHidden());
            Assert.Empty(m_Manager.GetMyMenuList());

            m_Manager.ShowAll();
            Assert.False(Root.FindHMI("Menu_M10").FindHMI(12).ParamStatusPty.IsHidden());
            Assert.False(Root.FindHMI("Menu_M20").ParamStatusPty.IsHidden());
        }

        [Fact]
        public void Apply_WritesHiddenFlagsAndSlotsAndSaves()
        {
            HMINode Root = BuildBoth();
            HMINode Motor = Root.FindHMI("Menu_M10");

            // Hiding rank 13 (P01) also drops it from MyMenu, so the slots left hold ranks 21 and
            // 12. The slots after them are written as "", up to tv_MyMenu7.
            m_Manager.Hide(Motor.FindHMI(13));
            m_Manager.Show(Motor.FindHMI(12));
            m_Manager.Apply();

            Assert.Equal("True", Attribute("HMI", "L01", "Hidden"));
            Assert.Equal("True", Attribute("RAM", "P01", "Hidden"));
            Assert.Equal("False", Attribute("HMI", "L03", "Hidden"));
            Assert.Equal("False", Attribute("RAM", "P03", "Hidden"));
            Assert.Equal("21", Attribute("MyMenuHMI", "tv_MyMenu0", "MyMenu"));
            Assert.Equal("12", Attribute("MyMenuHMI", "tv_MyMenu1", "MyMenu"));
            Assert.Equal("", Attribute("MyMenuHMI", "tv_MyMenu2", "MyMenu"));
            Assert.Equal("", Attribute("MyMenuHMI", "tv_MyMenu7", "MyMenu"));
            Assert.Equal(new[] { "P02", "P03" }, RamMyMenu());

            string[] Saved = MyMenuTexts();
            // A new kernel re-reads the file, which shows that Apply saved it.
            m_Kernel = new Kernel(m_Path);
            m_Manager = new PersonalisationHMIDataManager(m_Kernel);
            BuildBoth();
            Assert.Equal(Saved, MyMenuTexts());
        }

        [Fact]
        public void ClearEmptiesListsAndCancelChangesNothing()
        {
            HMINode Root = BuildBoth();
            HMINode Leaf = Root.FindHMI("Menu_M20").FindHMI(21);

            m_Manager.Cancel();
            // Cancel leaves the three loaded entries in place.
            Assert.Equal(3, m_Manager.GetMyMenuList().Count);
            m_Manager.Clear();
            Assert.Empty(m_Manager.GetMyMenuList());
            // The same leaf has shared items after Build, so this shows that Clear empties them.
            Assert.Empty(m_Manager.GetSharedItems(Leaf));
        }

        [Fact]
        public void DownloadConfiguration_HandsOnServiceRecords()
        {
            TextWriter Out = Console.Out;
            StringWriter Captured = new StringWriter();
            Console.SetOut(Captured);
            // The service prints its info field to Console. The finally restores the writer even
            // if the call throws, so other tests do not write into this capture.
            try
            {
                PersonalisationHMIDataManager.DownloadConfiguration(m_Kernel);
            }
            finally
            {
                Console.SetOut(Out);
            }
            Assert.Equal("DownloadFiles: 00-00-09-00-00-00-09-01-00-00-0A-00-00-00-0A-01-00-00-0B-00-00-00-0B-01",
                         Captured.ToString().Trim());
        }

        #endregion

        #region Rules

        [Fact]
        public void BuildAndBuildMyMenu_ReturnNullWithoutTheirGroup()
        {
            // Writes a model with no groups at all. A new Kernel is needed because the fixture's
            // kernel has already loaded the copy.
            File.WriteAllText(m_Path, "<DataModel />");
            PersonalisationHMIDataManager Manager = new PersonalisationHMIDataManager(new Kernel(m_Path));

            Assert.Null(Manager.Build());
            Assert.Null(Manager.BuildMyMenu());
        }

        [Fact]
        public void Sort_KeepsEqualPositionsInTheirOrder()
        {
            // The change stays in memory and is seen by m_Manager, which holds the same kernel.
            // P01 and P02 now both have rank 11, and P01 is expected first.
            ParameterTool.GetAttribute("HMI", "L01", "Rank", m_Kernel).ChangeFromString(this, "11");

            HMINode Motor = m_Manager.Build().FindHMI("Menu_M10");

            Assert.Equal(new[] { "P01 (11)", "P02 (11)", "P03 (12)" }, Texts(Motor));
        }

        [Fact]
        public void RamMyMenuGroup_FollowsPositionsThenUnknownSlots()
        {
            BuildBoth();

            // After the swap P01 is at position 0, and the group follows the positions.
            m_Manager.SwapMyMenuElement(0, 1);
            m_Manager.InitMyMenuParamList();
            Assert.Equal(new[] { "P01", "P02" }, RamMyMenu());

            // P02 (slot 0) leaves the MyMenu list: it goes after P01 (slot 1, position 0).
            m_Manager.Remove(new List<int> { 1 });
            m_Manager.InitMyMenuParamList();
            Assert.Equal(new[] { "P01", "P02" }, RamMyMenu());
        }

        [Fact]
        public void Add_RefusesMenuDuplicateAndFullList()
        {
            HMINode Root = m_Manager.Build();
            HMINode RootMyMenu = m_Manager.BuildMyMenu();
            HMINode Menu = Root.FindHMI("Menu_M10");

            // Add refuses a menu and an entry already in the list.
            Assert.False(m_Manager.Add(Menu.ParamStatusPty, 3));
            Assert.False(m_Manager.Add(m_Manager.GetMyMenuList()[0], 3));

            List<HMINode> Leaves = new List<HMINode> { Menu.FindHMI(11), Menu.FindHMI(12), Menu.FindHMI(13),
                                                        Root.FindHMI(21), Root.FindHMI(22) };
            foreach (HMINode Leaf in Leaves)
            {
                // Each leaf is appended at the current count. The visibility leaves are accepted
                // although MyMenu already holds entries with the same codes.
                Assert.True(m_Manager.Add(Leaf.ParamStatusPty, m_Manager.GetMyMenuList().Count));
            }
            Assert.True(m_Manager.IsMyMenuListFull());
            // The list has 8 entries, so even a leaf not yet in it is refused.
            Assert.False(m_Manager.Add(RootMyMenu.FindHMI(22).ParamStatusPty, 8));
        }

        [Fact]
        public void SwapAndRemove_KeepPositionsInRange()
        {
            BuildBoth();

            // With three entries, positions 3 and -1 are both out of range.
            Assert.False(m_Manager.SwapMyMenuElement(0, 3));
            Assert.False(m_Manager.SwapMyMenuElement(-1, 0));

            // Both positions are removed whatever their order, and P03 is renumbered to 0.
            m_Manager.Remove(new List<int> { 1, 0 });
            Assert.Equal(new[] { "0:P03 (12)" }, MyMenuTexts());
        }

        [Fact]
        public void Hide_RemovesFromMyMenuAndHidesSharedPartners()
        {
            HMINode Root = BuildBoth();
            HMINode Leaf = Root.FindHMI("Menu_M10").FindHMI(13);

            m_Manager.Hide(Leaf);

            Assert.True(Leaf.ParamStatusPty.IsHidden());
            Assert.All(m_Manager.GetSharedItems(Leaf), n => Assert.True(n.ParamStatusPty.IsHidden()));
            // The entries after P01 move up one position.
            Assert.Equal(new[] { "0:P02 (21)", "1:P03 (12)" }, MyMenuTexts());
        }

        [Fact]
        public void Show_UnhidesAncestorsAndSharedPartners()
        {
            HMINode Root = BuildBoth();
            HMINode Leaf = Root.FindHMI("Menu_M20").FindHMI(21);
            m_Manager.HideAll();

            // The test expects Show to unhide the leaf, its menu, the root and the P02 leaf at
            // rank 11, but not the Motor menu.
            m_Manager.Show(Leaf);

            Assert.False(Leaf.ParamStatusPty.IsHidden());
            Assert.False(Root.FindHMI("Menu_M20").ParamStatusPty.IsHidden());
            Assert.False(Root.ParamStatusPty.IsHidden());
            Assert.False(Root.FindHMI("Menu_M10").FindHMI(11).ParamStatusPty.IsHidden());
            Assert.True(Root.FindHMI("Menu_M10").ParamStatusPty.IsHidden());
        }

        #endregion
    }
}
