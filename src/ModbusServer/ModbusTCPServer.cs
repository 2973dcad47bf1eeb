namespace LoadBankUI.ModbusServer
{
    /// <summary>The program's Modbus TCP server (Program.MBTCP), serving the register maps here.</summary>
    public class ModbusTCPServer
    {
    }
}
