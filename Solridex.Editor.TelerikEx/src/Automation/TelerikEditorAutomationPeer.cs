/*
 * Automation peer for TelerikEditor that sends UI Automation focus requests to the editor's own
 * Focus method, keeping the owner reference for that purpose.
 */
using Telerik.Windows.Automation.Peers;
using Telerik.Windows.Controls;

namespace Solridex.Editor.TelerikEx.Automation
{
    public class TelerikEditorAutomationPeer : RadRichTextBoxAutomationPeer
    {
        private TelerikEditor _owner;

        public TelerikEditorAutomationPeer(TelerikEditor owner) : base(owner)
        {
            _owner = owner;
        }

        #region Overrides of UIElementAutomationPeer

        protected override void SetFocusCore()
        {
            _owner.Focus();
        }

        #endregion
    }
}
