using PELVAVIO.NewInstall.GUI.Models;
using Xunit;

namespace PriraVik.Tests.PELVAVIO
{
    /// <summary>
    /// 085's first-run wizard shows the step its screen state selects, and hides Previous/Next/Exit
    /// while the licence agreement is selected. (Its view model posts to the WPF application's
    /// dispatcher while it is built, so it is not built under Mono; Next and Previous set the steps
    /// on this model in the order EULA, database, features, update, printers, accounts, PELVAVIO
    /// accounts, profile.)
    /// </summary>
    public class PELVAVIOWizardTests
    {
        [Fact]
        public void EachStepSelectedInTurnIsTheOnlyOneShown()
        {
            var steps = new ScreenStateModel();
            Assert.True(steps.EULASelected);

            // Accept, or Next on the licence agreement, selects the database step.
            steps.DatabaseSelected = true;
            Assert.False(steps.EULASelected);

            steps.FeaturesSelected = true;
            steps.UpdateSelected = true;
            steps.PrintersSelected = true;
            steps.AccountsSelected = true;
            steps.PELVAVIOAccountsSelected = true;
            steps.BasicProfileSelected = true;
            Assert.False(steps.DatabaseSelected || steps.FeaturesSelected || steps.UpdateSelected || steps.PrintersSelected
                || steps.AccountsSelected || steps.PELVAVIOAccountsSelected || steps.EULASelected || steps.MIBEVIOSelected);

            // Previous from the profile step.
            steps.PELVAVIOAccountsSelected = true;
            Assert.False(steps.BasicProfileSelected);
        }
    }
}
