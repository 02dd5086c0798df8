// Stand-in for DevExpress XtraEditors: forms, buttons, labels, group and panel controls and the list box, on their WinForms counterparts.
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public enum DropDownArrowStyle { Default, SplitButton, Show, Hidden }
    public enum ImageLocation { Default, TopCenter, TopLeft, TopRight, MiddleCenter, MiddleLeft, MiddleRight, BottomCenter, BottomLeft, BottomRight }

    /// <summary>Something that styles editors (a LayoutControl); styling only here.</summary>
    public interface IStyleController { }

    public class XtraForm : Form { }

    public class XtraUserControl : UserControl { }

    public class BaseButton : Button
    {
        /// <summary>
        /// Stored only; no look is taken from it, whereas in DevExpress the style controller styles
        /// the button.
        /// </summary>
        public IStyleController StyleController { get; set; }
    }

    /// <summary>A button whose image may come from an ImageCollection (ImageList + ImageIndex).</summary>
    public class SimpleButton : BaseButton
    {
        private object vrcImageList;
        private int vrcImageIndex = -1;
        private ToolTip vrcToolTip;
        private string vrcToolTipText;

        /// <summary>
        /// Values set here never reach the button's colors, font or alignment, unlike DevExpress,
        /// where Appearance styles the button.
        /// </summary>
        public AppearanceObject Appearance { get; } = new AppearanceObject();

        public new object ImageList { get { return vrcImageList; } set { vrcImageList = value; ShowListImage(); } }
        public new int ImageIndex { get { return vrcImageIndex; } set { vrcImageIndex = value; ShowListImage(); } }

        public string ToolTip
        {
            get { return vrcToolTipText; }
            set
            {
                vrcToolTipText = value;
                if (vrcToolTip == null) vrcToolTip = new ToolTip();
                vrcToolTip.SetToolTip(this, value);
            }
        }

        private void ShowListImage()
        {
            ImageCollection vrlImages = vrcImageList as ImageCollection;
            if (vrlImages != null && vrcImageIndex >= 0 && vrcImageIndex < vrlImages.Images.Count) Image = vrlImages.Images[vrcImageIndex];
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) vrcToolTip?.Dispose();
            base.Dispose(disposing);
        }
    }

    public class DropDownButton : SimpleButton
    {
        /// <summary>
        /// Stored only; no drop-down arrow or split part is drawn, unlike DevExpress.
        /// </summary>
        public DropDownArrowStyle DropDownArrowStyle { get; set; }
        public ImageLocation ImageLocation { get; set; }
    }

    public class LabelControl : Label
    {
        public LabelControl() { AutoSize = true; }
    }

    public class GroupControl : GroupBox, ISupportInitialize
    {
        public bool UseDisabledStatePainter { get; set; } = true;
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        private BorderStyles vrcBorderStyle;

        public new BorderStyles BorderStyle
        {
            get { return vrcBorderStyle; }
            // Every style but NoBorder becomes a single-line WinForms border; DevExpress draws
            // each style differently.
            set { vrcBorderStyle = value; base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class ListBoxControl : ListBox, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }
}
