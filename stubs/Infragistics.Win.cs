// Stand-in for the Infragistics.Win controls (a commercial library that no package registry serves).
// Only the types and members that MainForm uses are here; each control is a plain Windows Forms control
// of its kind. Settings that only style the original controls are kept as values and do nothing.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
    public enum DefaultableBoolean { True }
    public enum ToolTipImage { Default }
    public enum UIElementButtonStyle { OfficeXPButton }
    public enum EmbeddableElementDisplayStyle { Flat }
    public enum ButtonDisplayStyle { Always }

    public class FontData
    {
        public string BoldAsString { get; set; }
    }

    public class Appearance
    {
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public FontData FontData { get; } = new FontData();
    }
}

namespace Infragistics.Win.UltraWinToolTip
{
    public class UltraToolTipInfo
    {
        public UltraToolTipInfo(string toolTipText, ToolTipImage image, string toolTipTitle, DefaultableBoolean enabled)
        {
            ToolTipText = toolTipText;
            ToolTipTitle = toolTipTitle;
            Enabled = enabled;
        }

        public string ToolTipText { get; set; }
        public string ToolTipTitle { get; set; }
        public DefaultableBoolean Enabled { get; set; }
        public Appearance ToolTipTitleAppearance { get; set; }
    }

    /// <summary>Shows each control's tooltip, its title on the first line and its text below.</summary>
    public class UltraToolTipManager : Component
    {
        private readonly ToolTip toolTip = new ToolTip();

        public UltraToolTipManager(IContainer container)
        {
            container.Add(this);
        }

        public Appearance Appearance { get; set; }

        public int AutoPopDelay
        {
            get { return toolTip.AutoPopDelay; }
            set { toolTip.AutoPopDelay = value; }
        }

        public void SetUltraToolTip(Control control, UltraToolTipInfo info)
        {
            toolTip.SetToolTip(control, info.ToolTipTitle + "\n" + info.ToolTipText);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                toolTip.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

namespace Infragistics.Win.Misc
{
    public enum GroupBoxBorderStyle { RoundedSolid }
    public enum GroupBoxCaptionAlignment { Center }

    public class UltraButton : Button
    {
        public UIElementButtonStyle ButtonStyle { get; set; }
        public bool SupportThemes { get; set; }
    }

    public class UltraGroupBox : GroupBox, ISupportInitialize
    {
        public GroupBoxBorderStyle BorderStyle { get; set; }
        public GroupBoxCaptionAlignment CaptionAlignment { get; set; }
        public Appearance ContentAreaAppearance { get; set; }
        public bool SupportThemes { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class UltraLabel : Label
    {
        public Appearance Appearance { get; set; }
        public bool SupportThemes { get; set; }
    }
}

namespace Infragistics.Win.UltraWinTabControl
{
    public class UltraTabPageControl : TabPage
    {
    }

    /// <summary>Holds the controls shown on every tab. It is no tab itself.</summary>
    public class UltraTabSharedControlsPage : UltraTabPageControl
    {
    }

    public class UltraTab
    {
        private UltraTabPageControl tabPage;
        private string text;

        public UltraTab()
        {
        }

        public UltraTab(bool initializing)
        {
        }

        public Appearance ActiveAppearance { get; set; }

        /// <summary>The page that this tab shows. It carries the tab's text.</summary>
        public UltraTabPageControl TabPage
        {
            get { return tabPage; }
            set { tabPage = value; tabPage.Text = text; }
        }

        public string Text
        {
            get { return text; }
            set { text = value; if (tabPage != null) tabPage.Text = value; }
        }
    }

    /// <summary>A tab control whose tabs are its page controls, less the shared-controls page.</summary>
    public class UltraTabControl : TabControl, ISupportInitialize
    {
        private UltraTabSharedControlsPage sharedControlsPage;

        public new Appearance Appearance { get; set; }
        public bool SupportThemes { get; set; }
        public System.Collections.Generic.List<UltraTab> Tabs { get; } = new System.Collections.Generic.List<UltraTab>();

        public UltraTabSharedControlsPage SharedControlsPage
        {
            get { return sharedControlsPage; }
            set { sharedControlsPage = value; TabPages.Remove(value); }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace Infragistics.Win.UltraWinEditors
{
    /// <summary>A numeric up-down whose MinValue and MaxValue are its bounds.</summary>
    public class UltraNumericEditor : NumericUpDown
    {
        public Appearance Appearance { get; set; }
        public EmbeddableElementDisplayStyle DisplayStyle { get; set; }
        public ButtonDisplayStyle SpinButtonDisplayStyle { get; set; }
        public bool SupportThemes { get; set; }

        public object MaxValue
        {
            get { return Maximum; }
            set { Maximum = System.Convert.ToDecimal(value); }
        }

        public object MinValue
        {
            get { return Minimum; }
            set { Minimum = System.Convert.ToDecimal(value); }
        }
    }
}
