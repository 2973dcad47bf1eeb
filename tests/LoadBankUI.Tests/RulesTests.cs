/*
 * Checks UserPriv's task permissions for each user state, and the text SwitchResultFlagText builds
 * from switch result flags, where Disconnected replaces every other flag.
 */
using LoadBankUI.SubForms;
using Xunit;

namespace LoadBankUI.Tests
{
    public class RulesTests
    {
        [Fact]
        public void PrivilegesFollowTheTaskTable()
        {
            var regular = new UserPriv();
            // A new UserPriv is at the regular level: low flow mode is allowed, but programming
            // the model and serial is not.
            Assert.True(regular.AmIElevatedEnoughForThis(TaskEnum.ChangeLowFlowMode));
            Assert.False(regular.AmIElevatedEnoughForThis(TaskEnum.ProgramModelAndSN));

            var maint = new UserPriv();
            // Maintenance adds manual firmware update, but still not model and serial programming.
            maint.SetUserState(StateEnum.MaintenanceUser);
            Assert.True(maint.AmIElevatedEnoughForThis(TaskEnum.ManualFirmwareUpdate));
            Assert.False(maint.AmIElevatedEnoughForThis(TaskEnum.ProgramModelAndSN));
        }

        [Fact]
        public void SwitchResultTextHidesTheOtherFlagsWhenDisconnected()
        {
            uint flags = 0u.SetBitState(SwitchResultFlags.NeedRemoteMode, true)
                           .SetBitState(SwitchResultFlags.GroupMaxViolation, true);
            Assert.Equal("[In Local Mode] [Group Max Violation] ", SwitchResultFlagText.swFlagsToString(flags));

            // Setting Disconnected reduces the text to that message alone. Clearing it brings the
            // other two back, so they are kept and only hidden.
            flags = flags.SetBitState(SwitchResultFlags.Disconnected, true);
            Assert.Equal("Unit is Disconnected", SwitchResultFlagText.swFlagsToString(flags));

            flags = flags.SetBitState(SwitchResultFlags.Disconnected, false);
            Assert.Equal("[In Local Mode] [Group Max Violation] ", SwitchResultFlagText.swFlagsToString(flags));
        }
    }
}
