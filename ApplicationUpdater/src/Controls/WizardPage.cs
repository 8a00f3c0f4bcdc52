/*
 * Base user control for the updater's wizard pages: it creates a component container on
 * construction and lets a page move its hosting form to another UpdaterState, then raise
 * OnStateChange so the form can swap pages.
 */
using System.Windows.Forms;
using System;
using System.ComponentModel;

namespace ApplicationUpdater.Controls
{
    internal class WizardPage : UserControl
    {
        protected IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected virtual void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
        }

        #region Event Declaration

        private EventHandler _OnStateChange;
        public event EventHandler OnStateChange
        {
            add { _OnStateChange += value; }
            remove { _OnStateChange -= value; }
        }

        #endregion

        public WizardPage() {
            InitializeComponent();
        }

        /// <summary>
        /// The cast expects the page to sit on a frmUpdater; before the page is added to a form,
        /// ParentForm is null.
        /// </summary>
        protected virtual frmUpdater UpdaterForm {
            get { return (frmUpdater)this.ParentForm; }
        }

        /// <summary>
        /// The form's State is set before the event fires, so handlers already read the new state.
        /// </summary>
        protected virtual void changeState(UpdaterState NextState) {
            this.UpdaterForm.State = NextState;

            // raise the On State Event with the new state, catch any possible null reference exception(when running in debug mode with no listeners)
            if (_OnStateChange != null) { _OnStateChange(this, EventArgs.Empty); }
        }
    }
}
