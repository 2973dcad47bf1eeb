using System;
using RxMS.Loadbank;
using RxMS.Modbus;
using Velterex.SigmaAPI;

namespace LoadBankUI.ModbusServer
{
  /// <summary>
  /// Field sizes in the comments add up to 70 bytes; no ToBytes, ParseBytes or address is defined
  /// for this layout.
  /// </summary>
  public class __GroupPowerValuesMap
  {

    public UInt16 GroupID = 0;            //2 bytes
    public Single VoltMode = 0;           //4 bytes
    public Single DeratedVoltage = 0;     //4 bytes
    public Single Frequency = 0;          //4 bytes

    public Single MaxKW = 0;              //4 bytes
    public Single MaxKVAR = 0;            //4 bytes

    public Single OffsetKW = 0;           //4 bytes
    public Single OffsetKVAR = 0;         //4 bytes

    public Single DesignMaxKW = 0;        //4 bytes

    public Single AppliedKW = 0;          //4 bytes
    public Single MeasuredKW = 0;         //4 bytes
    public Single AppliedKVAR = 0;        //4 bytes
    public Single MeasuredKVAR = 0;       //4 bytes

    public UInt32 TotalAlarmState = 0;    //4 bytes


    public UInt16 UnitsInAlarm = 0;       //2 bytes

    public Single RequestedKW = 0;        //4 bytes
    /// <summary>
    /// RequestedKVAR is a Single, so it also takes 4 bytes.
    /// </summary>
    public Single RequestedKVAR = 0;    
    public UInt16 ApplyRequestedTotal = 0;//2 bytes

    /********************************************************************************/



  }//end of class
}//end of namespace
