/*
 * Tests the options pages. A page's LoadSettings copies stored settings into its controls, and
 * SaveSettings writes the control values back. Each test sets a settings Default value directly,
 * runs a page, then reads its controls by name or checks the stored values. Other tests check the
 * Code Map host's option groups, the row layout done on Load, the settings list comparer, and
 * search matching by setting name. Settings changed here are not restored afterwards.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Xunit;
using CodeMapUserSettings = SyvoRix.CodeSMART.Features.CodeMap.Settings;
using EveSettings = SyvoRix.CodeSMART.Features.EVE.Settings;
using XcSettings = SyvoRix.CodeSMART.Features.XComments.Settings;

public class OptionsTests
{
    /// <summary>
    /// The lookup also searches nested containers. Single throws unless exactly one control has the
    /// name, so a renamed control fails the test at this point.
    /// </summary>
    private static T Find<T>(Control page, string name) where T : Control
    {
        return (T)page.Controls.Find(name, true).Single();
    }

    [Fact]
    public void BehaviorPageLoadsAndSavesCodeFlowSettings()
    {
        EveSettings.Default.EVE_BranchLinesEnabled = true;
        EveSettings.Default.EVE_BranchLinesSuperEmphasisOversize = 300;
        EveSettings.Default.EVE_CFL_CollapserEnabled = false;

        // The stored values above decide what the page shows when it loads. For example, the
        // oversize of 300 appears as the combo text "300".
        using (var page = new CflBehaviorPage())
        {
            page.LoadSettings();
            Assert.Equal("300", Find<ComboBox>(page, "cmbCflSuperEmphasis").Text);
            Assert.False(Find<CheckBox>(page, "chkEnableCflCollapser").Checked);

            Find<CheckBox>(page, "chkEnableCflCollapser").Checked = true;
            Find<ComboBox>(page, "cmbCflSuperEmphasis").SelectedItem = "200";
            // The selected combo item "200" is stored as the integer 200.
            page.SaveSettings();
        }

        Assert.True(EveSettings.Default.EVE_CFL_CollapserEnabled);
        Assert.Equal(200, EveSettings.Default.EVE_BranchLinesSuperEmphasisOversize);
    }

    [Fact]
    public void CodeFlowLinesOffDisablesTheirOptions()
    {
        EveSettings.Default.EVE_BranchLinesEnabled = false;

        using (var page = new CflBehaviorPage())
        {
            // With code flow lines off at load, the options that depend on them start disabled.
            page.LoadSettings();
            Assert.False(Find<CheckBox>(page, "chkBranchLinesMethodBodies").Enabled);
            Assert.False(Find<CheckBox>(page, "chkEnableCflCollapser").Enabled);

            // Ticking the master checkbox enables its dependent options at once, before any save.
            Find<CheckBox>(page, "chkBranchLinesEnabled").Checked = true;
            Assert.True(Find<CheckBox>(page, "chkBranchLinesMethodBodies").Enabled);
        }
    }

    [Fact]
    public void LinePercentsAreSavedAsNumbers()
    {
        XcSettings.Default.XC_XL = true;
        XcSettings.Default.XC_PercentXL = 150;
        XcSettings.Default.XC_PercentXXL = 200;
        XcSettings.Default.XC_PercentXS = 90;
        XcSettings.Default.XC_PercentXXS = 75;

        using (var page = new LineFormattingForm())
        {
            page.LoadSettings();
            Assert.Equal("150", Find<ComboBox>(page, "cmbSizeLarge").Text);
            // The large-size combo is enabled because XC_XL is set.
            Assert.True(Find<ComboBox>(page, "cmbSizeLarge").Enabled);

            Find<ComboBox>(page, "cmbSizeLarge").Text = "130";
            Find<ComboBox>(page, "cmbSizeXLarge").Text = "240";
            // Text that is no number keeps its stored percent; the rest is still saved.
            Find<ComboBox>(page, "cmbSizeSmall").Text = "abc";
            Find<ComboBox>(page, "cmbSizeXSmall").Text = "70";
            page.SaveSettings();
        }

        Assert.Equal(130, XcSettings.Default.XC_PercentXL);
        Assert.Equal(240, XcSettings.Default.XC_PercentXXL);
        // XS keeps its stored 90 because "abc" could not be read as a number.
        Assert.Equal(90, XcSettings.Default.XC_PercentXS);
        Assert.Equal(70, XcSettings.Default.XC_PercentXXS);
    }

    [Fact]
    public void ExclusionsPageReportsOnlyARealLineCountChange()
    {
        CodeMapUserSettings.Default.CM_MaxLineCountForLoading = 30000;

        using (var page = new ExclusionsPage())
        {
            // Its description comes from the page's resources.
            Assert.NotEqual(string.Empty, Find<Label>(page, "lblCodeMap").Text);

            // Loading and then saving without any edit must not count as a change.
            page.LoadSettings();
            page.SaveSettings();
            Assert.False(page.GetSettingsChanged());

            // Changing the line count is what makes GetSettingsChanged return true.
            Find<NumericUpDown>(page, "updownMaxLineCount").Value = 50000;
            page.SaveSettings();
            Assert.True(page.GetSettingsChanged());
        }

        Assert.Equal(50000, CodeMapUserSettings.Default.CM_MaxLineCountForLoading);
    }

    [Fact]
    public void CodeMapPagesKeepTheirSettingsThroughLoadAndSave()
    {
        // The host's constructor needs Visual Studio: only its group list is set up here.
        var host = (CodeMapState)FormatterServices.GetUninitializedObject(typeof(CodeMapState));
        // GetUninitializedObject runs no constructor or field initializer, so every field starts
        // null. The private group list is set by reflection so that BuildFeatureGroups has a list
        // to fill.
        typeof(ToolMenuHost).GetField("entries", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(host, new List<FeatureGroup>());
        host.BuildFeatureGroups();

        // Each snapshot holds every Code Map setting as a sorted "name=value" string. Equal
        // snapshots show that the load and save round trip changed no stored value.
        Func<string[]> snapshot = () => CodeMapUserSettings.Default.Properties.Cast<SettingsProperty>()
            .Select(p => p.Name + "=" + CodeMapUserSettings.Default[p.Name]).OrderBy(s => s).ToArray();
        string[] before = snapshot();
        var pages = host.GetGroups().SelectMany(g => g.Pages()).ToList();
        // These two also read the package (Visual Studio, WPF) when they load or save.
        foreach (OptionsPageBase page in pages.Where(p => !(p is CodeMapGeneralPage || p is TextEffectsPage)))
        {
            page.LoadSettings();
            page.SaveSettings();
            // The pages come from the host rather than a using block, so each one is disposed by
            // hand.
            page.Dispose();
        }

        Assert.Equal(before, snapshot());
        // These check that the host's groups hold both the popup menu and the tracking pages.
        Assert.Contains(pages, p => p is PopupMenuOptionsPage);
        Assert.Contains(pages, p => p is TrackingOptionsPage);
    }

    [Fact]
    public void RowLayoutPutsEachControlAfterTheOneBefore()
    {
        using (var page = new CflBehaviorPage())
        {
            var label = Find<Label>(page, "lblCflSuperEmphasis");
            var combo = Find<ComboBox>(page, "cmbCflSuperEmphasis");
            var percent = Find<Label>(page, "lblCflSuperEmphasis2");
            label.Text = "A much longer caption for the super emphasis line thickness increase:";
            // Moving both controls to 0 makes sure the positions checked below come from the
            // layout, not from the designer.
            combo.Left = percent.Left = 0;

            // Creating the page raises its Load, which lays out the super emphasis row.
            page.CreateControl();

            // Each control's left edge equals the previous control's right edge plus both margins,
            // so the longer caption pushes the combo and the percent label to the right.
            Assert.Equal(label.Right + label.Margin.Right + combo.Margin.Left, combo.Left);
            Assert.Equal(combo.Right + combo.Margin.Right + percent.Margin.Left, percent.Left);
        }
    }

    [Fact]
    public void SettingsListSortsByNameThenByHostGroupAndPage()
    {
        // The columns are the setting name, host, group and page. The two opacity rows differ only
        // in the case of their names and in their other columns.
        var items = new List<ListViewItem>
        {
            new ListViewItem(new[] { "opacity", "Editor Enhancements", "Other", "Details" }),
            new ListViewItem(new[] { "Opacity", "CodeMAP", "Behavior", "Tracking" }),
            new ListViewItem(new[] { "Add code flow lines", "Editor Enhancements", "Code Flow Lines", "Behavior" }),
        };

        items.Sort(new ListViewItemComparer());

        Assert.Equal(new[] { "Add code flow lines", "Opacity", "opacity" }, items.Select(i => i.Text).ToArray());
        // Sub-item 1 is the host column, so this confirms which opacity row came second.
        Assert.Equal("CodeMAP", items[1].SubItems[1].Text);
    }

    [Fact]
    public void SearchMatchesEveryWordOfThePageSettingNames()
    {
        using (var page = new ExclusionsPage())
        {
            // GetSettingName turns each searchable control into the name the search matches
            // against.
            string[] names = page.GetSearchableControls().Select(ControlLabelSpec.GetSettingName).ToArray();
            Assert.Contains("Completely skip parsing documents bigger than (line count)", names);

            var spec = new ControlLabelSpec(page.GetSearchableControls()[0], "Exclusions", names[0], string.Empty);
            // The search ignores case and repeated spaces, and every word must occur in the name.
            // A search of only spaces matches, while "regions" does not occur, so that search
            // fails.
            Assert.True(spec.MatchesSearch("PARSING  line"));
            Assert.True(spec.MatchesSearch(" "));
            Assert.False(spec.MatchesSearch("parsing regions"));
        }

        var label = new Label { Text = "&Opacity:" };
        // The mnemonic ampersand and the trailing colon are removed from the label text.
        Assert.Equal("Opacity", ControlLabelSpec.GetSettingName(label));
    }
}
