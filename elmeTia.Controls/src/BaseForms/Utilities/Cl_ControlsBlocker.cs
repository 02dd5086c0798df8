#region namespace

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using elmeTia.Controls.Utilities;
using elmeTia.Utilities;

#endregion namespace

namespace elmeTia.Controls.BaseForms.Utilities
{
    /// <summary>
    /// Klasa odpowiedzialna za blokowanie kontrolek
    /// </summary>
    public class Cl_ControlsBlocker
    {
        #region variables
        //List of controls which would be disabled
        private List<Type> vrcDisableTypes = new List<Type>
        {
            typeof (CheckEdit),
            typeof (SimpleButton),
            typeof(DropDownButton),
            typeof(RadioGroup)
        };

        //List of controls which would be marked as read-only
        private List<Type> vrcReadonlyTypes = new List<Type>
        {
            typeof (TextEdit),
            typeof (MemoEdit),
        };

        //List of controls which would be disable and marked as read-only
        private List<Type> vrcReadonlyAndButtonTypes = new List<Type>
        {
            typeof (CheckEdit),
            typeof (ComboBoxEdit),
            typeof (CalcEdit),
            typeof (DateEdit),
            typeof (SpinEdit),
            typeof (TimeEdit),
            typeof (ButtonEdit)
        };

        #endregion variables

        #region public methods
        /// <summary>
        /// Method for blocking control
        /// </summary>
        /// <param name="vrpControl">Control to block</param>
        /// <param name="vrpBlock">Flag for block and unblock</param>
        public virtual void BlockControl(Control vrpControl, bool vrpBlock)
        {
            // Children are processed before the container itself, so a container that is also a
            // listed type is locked after its contents.
            if (vrpControl.HasChildren)
                BlockControls(vrpControl.Controls, vrpBlock);

            //For Custom Controls
            if (vrpControl is I_CustomBlockableControl)
            {
                // Custom blockable controls are only ever locked here; passing false does nothing
                // to them, so unlocking them is left to the control itself.
                if (vrpBlock)
                    (vrpControl as I_CustomBlockableControl).BlockMe();
            }

            else
            {
                //Control will be disabled
                if (vrcDisableTypes.Contains(vrpControl.GetType()))
                    if (vrpControl.InvokeRequired)
                        vrpControl.Invoke(new MethodInvoker(() => vrpControl.Enabled = !vrpBlock));
                    else
                        vrpControl.Enabled = !vrpBlock;

                //Control will be marked as readonly
                else if (vrcReadonlyTypes.Contains(vrpControl.GetType()))
                    if (vrpControl.InvokeRequired)
                        vrpControl.Invoke(new MethodInvoker(() => ((BaseEdit)vrpControl).Properties.ReadOnly = vrpBlock));
                    else
                        ((BaseEdit)vrpControl).Properties.ReadOnly = vrpBlock;

                //Control would be disabled and marked as readonly
                else if (vrcReadonlyAndButtonTypes.Contains(vrpControl.GetType()) || vrpControl is ButtonEdit)
                    if (vrpControl.InvokeRequired)
                        vrpControl.Invoke(new MethodInvoker(() =>
                        {
                            ((BaseEdit)vrpControl).Properties.ReadOnly = vrpBlock;
                            // CheckEdit is in both the disable list and this list; the disable
                            // branch is tested first, so a CheckEdit never reaches this cast.
                            foreach (EditorButton vrlButton in ((ButtonEdit)vrpControl).Properties.Buttons)
                                vrlButton.Visible = !vrpBlock;
                        }));
                    else
                    {
                        ((BaseEdit)vrpControl).Properties.ReadOnly = vrpBlock;
                        // Hiding the editor buttons keeps a read-only editor from opening its
                        // dropdown or button actions, and the cast assumes every type in this list
                        // derives from ButtonEdit.
                        foreach (EditorButton vrlButton in ((ButtonEdit)vrpControl).Properties.Buttons)
                            vrlButton.Visible = !vrpBlock;
                    }
            }
        }

        /// <summary>
        /// Method for blocking control
        /// </summary>
        /// <param name="vrpControl">Control to block</param>
        protected void BlockControl(Control vrpControl)
        {
            // Shortcut for locking a single control and its children.
            BlockControl(vrpControl, true);
        }

        /// <summary>
        /// Method for unblocking control
        /// </summary>
        /// <param name="vrpControl">Control to unblock</param>
        protected void UnblockControl(Control vrpControl)
        {
            // Shortcut for unlocking a single control and its children.
            BlockControl(vrpControl, false);
        }

        /// <summary>
        /// Method for blocking controlls
        /// </summary>
        /// <param name="vrpControls">Controlls to block</param>
        /// <param name="vrpBlock">Flag required for block and unblock controls</param>
        public virtual void BlockControls(Control.ControlCollection vrpControls, bool vrpBlock)
        {
            // Each control recurses into its own children, so the whole tree under this collection
            // is covered.
            foreach (Control vrlControl in vrpControls)
            {
                BlockControl(vrlControl, vrpBlock);
            }
        }

        /// <summary>
        /// Method for blocking controls
        /// </summary>
        /// <param name="vrpControls">Controls to block</param>
        public void BlockControls(Control.ControlCollection vrpControls)
        {
            // Locks every control in the collection.
            BlockControls(vrpControls, true);
        }

        /// <summary>
        /// Method for unblocking controls
        /// </summary>
        /// <param name="vrpControls">Controls to unblock</param>
        public void UnblockControls(Control.ControlCollection vrpControls)
        {
            // Unlocks every control in the collection.
            BlockControls(vrpControls, false);
        }

        #endregion public methods
    }
}
