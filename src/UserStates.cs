namespace LoadBankUI
{
    /// <summary>
    /// Privilege levels, lowest first: UserPriv compares them by their numbers.
    /// </summary>
    public enum StateEnum
    {
        RegularUser = 0,
        PowerUser = 1,
        MaintenanceUser = 2,
        FullUnlockedUser = 3,
        EvenMoreUnlockedUser = 4,
    }

    /// <summary>
    /// Tasks whose needed privilege UserPriv.NeededStateFor gives.
    /// </summary>
    public enum TaskEnum
    {
        ShowSigmaOnly,
        ChangeLogo,
        ChangeLowFlowMode,
        UserAdjustSensorConfig,
        ClearSysLog,
        EmulatorCommands,
        FreeSwitches,
        GarbageCollect,
        HotAndColdTest,
        ManualFirmwareUpdate,
        ModbusTestControls,
        MVAndLVCanBeOverriden,
        OpenMaintenance,
        ProgramModelAndSN,
        ResetRelayCounts,
        ShowDebugColumns,
        RemoteTemperatureProgramming,
        UserSwitchDisables,
    }
}
