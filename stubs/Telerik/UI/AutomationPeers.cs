// Stand-in for Telerik's automation peer of the rich text box
// (Telerik.Windows.Automation.Peers.RadRichTextBoxAutomationPeer): the plain WPF peer of the control.
using System.Windows.Automation.Peers;
using Telerik.Windows.Controls;

namespace Telerik.Windows.Automation.Peers
{
    public class RadRichTextBoxAutomationPeer : FrameworkElementAutomationPeer
    {
        public RadRichTextBoxAutomationPeer(RadRichTextBox owner) : base(owner)
        {
        }

        protected override AutomationControlType GetAutomationControlTypeCore() => AutomationControlType.Document;
    }
}
