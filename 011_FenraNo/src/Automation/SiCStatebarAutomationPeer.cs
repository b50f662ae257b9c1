using System.Windows.Automation.Peers;
using FenraNo.StepMenu;

namespace FenraNo.Automation
{
    /// <summary>
    /// Automation peer of the <see cref="SiCStatebar"/>: UI automation sees it as a status bar whose item status is
    /// the bar's current state (Hidden, Neutral, Todo, TodoCB or Done).
    /// </summary>
    public class SiCStatebarAutomationPeer : FrameworkElementAutomationPeer
    {
        public SiCStatebarAutomationPeer(SiCStatebar owner)
            : base(owner)
        {
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.StatusBar;
        }

        protected override string GetClassNameCore()
        {
            return Owner.GetType().Name;
        }

        protected override string GetItemStatusCore()
        {
            return ((SiCStatebar)Owner).State.ToString();
        }
    }
}
