/*
 * Holds the current user's privilege level and decides which tasks that level may perform.
 * NeededStateFor maps each task to the minimum state it requires, and AmIElevatedEnoughForThis
 * compares the current State with that minimum by enum value, so a state with a higher value
 * passes every check a lower one passes. NiceName gives a short label for a state, and State can
 * be changed from outside only through SetUserState.
 */
using System;
using System.Windows.Forms;

namespace LoadBankUI
{
    /// <summary>
    /// None of this is really used now, but it's probably going to become firmware in the future... So I left it where it's
    /// </summary>
    public class UserPriv
    {
        /// <summary>
        /// Starts at RegularUser, so tasks mapped to RegularUser pass before any call to
        /// SetUserState.
        /// </summary>
        public StateEnum State { get; protected set; } = StateEnum.RegularUser;
        public void SetUserState(StateEnum newState)
        {
            this.State = newState;
        }

        /// <summary>
        /// Any value with no case, such as an integer cast to StateEnum that matches no named
        /// member, gives "???".
        /// </summary>
        public static String NiceName(StateEnum st)
        {
            String output = "???";
            switch (st)
            {
                case StateEnum.PowerUser:
                    output = "Power";
                break;
                case StateEnum.RegularUser:
                    output = "Regular";
                break;
                case StateEnum.EvenMoreUnlockedUser:
                    output = "Super";
                break;
                case StateEnum.FullUnlockedUser:
                    output = "Full";
                break;
                case StateEnum.MaintenanceUser:
                    output = "Maintenance";
                break;
                default:
                    output = "???";
                break;
            }
            return output;
        }

        /// <summary>
        /// Looks up the task's minimum state, then hands the task to the general overload as its
        /// Tag.
        /// </summary>
        public Boolean AmIElevatedEnoughForThis(TaskEnum wt)
        {
            return AmIElevatedEnoughForThis(NeededStateFor(wt), wt);
        }

        public Boolean AmIElevatedEnoughForThis(StateEnum NeededState, Object Tag=null)
        {
            Boolean output = false;
            // The numeric values of StateEnum's members serve as the ranking, and an equal state
            // passes; for example, a PowerUser passes a PowerUser check.
            if (this.State >= NeededState)
            {
                output = true;
            }

            return output;
        }

        public static StateEnum NeededStateFor(TaskEnum wt)
        {
            // this is where you manage who can do what - like recover SNs
            StateEnum output = StateEnum.FullUnlockedUser;
            // A task without a case reaches the default, keeps the FullUnlockedUser requirement
            // set above, and writes a console note, so a new TaskEnum member needs
            // FullUnlockedUser until it is listed here.
            switch (wt)
            {
                case TaskEnum.ShowSigmaOnly:
                    output = StateEnum.MaintenanceUser;
                break;

                case TaskEnum.ChangeLogo:
                    output = StateEnum.MaintenanceUser;
                break;

                case TaskEnum.ChangeLowFlowMode:
                    output = StateEnum.RegularUser;//on purpose.
                break;

                case TaskEnum.UserAdjustSensorConfig:
                    output = StateEnum.RegularUser;
                break;

                case TaskEnum.ClearSysLog:
                    output = StateEnum.FullUnlockedUser;
                break;

                case TaskEnum.EmulatorCommands:
                    output = StateEnum.MaintenanceUser;
                break;

                case TaskEnum.FreeSwitches:
                    output = StateEnum.FullUnlockedUser;
                break;

                case TaskEnum.GarbageCollect:
                    output = StateEnum.MaintenanceUser;
                break;

                case TaskEnum.HotAndColdTest:
                    output = StateEnum.FullUnlockedUser;
                break;

                case TaskEnum.ManualFirmwareUpdate:
                    output = StateEnum.MaintenanceUser;
                break;

                case TaskEnum.ModbusTestControls:
                    output = StateEnum.MaintenanceUser;
                break;

                case TaskEnum.MVAndLVCanBeOverriden:
                    output = StateEnum.FullUnlockedUser;
                break;

                case TaskEnum.OpenMaintenance:
                    output = StateEnum.RegularUser;
                break;

                case TaskEnum.ProgramModelAndSN:
                    output = StateEnum.FullUnlockedUser;
                break;

                case TaskEnum.ResetRelayCounts:
                    output = StateEnum.FullUnlockedUser;
                break;
                case TaskEnum.ShowDebugColumns:
                    output = StateEnum.PowerUser;
                    break;

                case TaskEnum.RemoteTemperatureProgramming:
                    output = StateEnum.FullUnlockedUser;
                    break;

                case TaskEnum.UserSwitchDisables:
                    output = StateEnum.PowerUser;
                    break;

                default:
                    // The message names the task so a missing mapping can be found in the console
                    // output, and the method still returns FullUnlockedUser.
                    Console.WriteLine(String.Format("{0} ::: NeededStateFor(TaskEnum.{1}) has no entry", DateTime.Now.ToString(), wt.ToString()));
                break;
            }
            return output;
        }
    }
}
