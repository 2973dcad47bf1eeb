/*
 * Static helpers for the loadbank UI, sharing the partial class Nodes. A non-UI update pass
 * refreshes the poller table and group totals under a shared lock, recording the slowest durations
 * seen. Trending logs are built from active connections and written to files on a counter that
 * grows by 500 per call, steered by public one-shot flags. The cluster configuration is saved and
 * loaded as an XML DataSet of named tables, optionally with the connected units' IP and MAC list.
 * DataGridView helpers keep the scroll position and the selected row across binding resets, and
 * path helpers create folders under My Documents on demand.
 */
using RxMS.Dialogs;
using RxMS.Loadbank;
using RxMS.Loadbank.Extracted;
using Velterex.SigmaAPI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security;
using System.Windows.Forms;
using System.Xml;
using LoadBankUI.Trending;
using LoadBankUI;
using static LoadBankUI.Nodes;
using static LoadBankUI.SettingsHandler;
using static LoadBankUI.Nodes.Groups;
using static LoadBankUI.Nodes.Poller;
using static LoadBankUI.Nodes.LoadbankDetails;
using System.Web;

namespace LoadBankUI
{
	public static partial class Nodes
	{

		/// <summary>
		/// GetAutoSaveFileName joins this name with the documents storage folder; a timestamped
		/// backup inserts the time before the extension.
		/// </summary>
		const string strAutoSaveFilename = "AutoSave.xml";
		const string strAutoSaveScriptFilename = "ScriptAutoSave.xml";
		const string strAutoSaveLiveChartSettingsFilename = "LiveChartsSettings.xml";


		/// <summary>
		/// Snapshot file names, joined with the LiveCharts folder by GetLiveChartDataSnapFilename
		/// and GetLiveChartPNGSnapFilename.
		/// </summary>
		const string strLiveChartsSnapDataPNGFilename = "LiveChartsSnap.png";
		const string strLiveChartsSnapDataXMLFilename = "LiveChartsSnap.xml";


		/// <summary>
		/// Written as the Version value of every row in the version table.
		/// </summary>
		const double myVersion = 1.0;
		/// <summary>
		/// HandleWritingTrendingLogs adds 500 to this on each call while trending is enabled. It
		/// resets it to 0 once it reaches the log interval, or when FLAG_CorrectTheLoggingInterval
		/// is set.
		/// </summary>
		static uint GroupUpdateMS = 0;
		/// <summary>
		/// Built once by the static constructor; SaveClusterToFile adds a copy of it to each saved
		/// file.
		/// </summary>
		static DataTable dtVersion = null;


		/// <summary>
		/// ThingsThatHappenWithoutUI locks on this, so two callers never update the poller and
		/// group data at the same time.
		/// </summary>
		static public object lock_NON_UIThing = new object();


		const string strURLForControlledFolderAccess = @"https://support.microsoft.com/en-us/windows/allow-an-app-to-access-controlled-folders-b5b6627a-b008-2ca2-7931-7e51e912b034";


		/// <summary>
		/// Last value returned by GetTimerPollRate; it is only used to notice a change and print
		/// it.
		/// </summary>
		static int LastUsedPollerRate = 1000;
		/// <summary>
		/// High-water marks of update durations. They start at zero and only grow, and a new
		/// maximum triggers a console line.
		/// </summary>
		static TimeSpan tsMaxGroupUpdate = new TimeSpan(0);
		static TimeSpan tsMaxLoadbankUpdate = new TimeSpan(0);

		/// <summary>
		/// High-water marks of trending file-write durations, raised only by
		/// HandleWritingTrendingLogs.
		/// </summary>
		static public TimeSpan tsMaxGroupLogs = new TimeSpan(0);
		static public TimeSpan tsMaxLoadbankLogs = new TimeSpan(0);



		/// <summary>
		/// One-shot requests to HandleWritingTrendingLogs, each cleared after it is acted on.
		/// WriteTheLogInterval starts true, so the first call writes the interval information.
		/// </summary>
		static public bool FLAG_WriteTheLogInterval = true;
		static public bool FLAG_ClearLoggingAverages = false;
		static public bool FLAG_CorrectTheLoggingInterval = false;



		/// <summary>
		/// Replaced by LoadClusterFromFile only when the file has a SavedIP table; otherwise it
		/// keeps its previous value, null at start.
		/// </summary>
		static public DataTable dtSavedIPs = null;


		/// <summary>
		/// Builds the Controlled folder access hint shown with SecurityException reports. The calls
		/// in this file use the default, so the link line is left out.
		/// </summary>
		static string GetContolledFolderAccessMessage( bool IncludeWebURL = false ) {
			string returnVal = "";

			returnVal += "Please check that windows is not blocking access to 'My Documents' with their 'Controlled folder access' system.\r\n";
			returnVal += "(Found under 'Virus & threat protection' of Settings)\r\n";
			if ( IncludeWebURL ) {
				returnVal += "https://support.microsoft.com/en-us/windows/allow-an-app-to-access-controlled-folders-b5b6627a-b008-2ca2-7931-7e51e912b034\r\n";
			}
			return returnVal;
		}



		static List<String> DeviceMessages = new List<string>();
		static object Lock_DeviceMessages = new object();




		/// <summary>
		/// Runs before any member of Nodes is first used, so dtVersion exists before
		/// SaveClusterToFile copies it.
		/// </summary>
		static Nodes() {
			dtVersion = CreateVersionTable();
		}
		/// <summary>
		/// Three rows, one per component, all with myVersion. Only the dates differ: a fixed date,
		/// Program.LinkerTimeStamp and Utility.RxMSLoadbankTimestamp. Date defaults to
		/// DateTime.MinValue for rows added without one.
		/// </summary>
		static DataTable CreateVersionTable() {
			DataTable dt = new DataTable( "Version" );

			dt.Columns.Add( "Component", typeof( String ) );
			DataColumn dcVers = dt.Columns.Add( "Version", typeof( double ) );
			dt.Columns.Add( "Date", typeof( DateTime ) ).DefaultValue = DateTime.MinValue;

			DataRow dr = dt.NewRow();
			dr[ "Component" ] = "ConfigSettings";
			dr[ "Version" ] = myVersion;
			dr[ "Date" ] = new DateTime( 2017, 1, 30 );
			dt.Rows.Add( dr );

			dr = dt.NewRow();
			dr[ "Component" ] = "LoadBankUI";
			dr[ "Version" ] = myVersion;
			dr[ "Date" ] = Program.LinkerTimeStamp;
			dt.Rows.Add( dr );

			dr = dt.NewRow();
			dr[ "Component" ] = "RxMS.Loadbank.dll";
			dr[ "Version" ] = myVersion;
			dr[ "Date" ] = Utility.RxMSLoadbankTimestamp;
			dt.Rows.Add( dr );

			return dt;
		}




		/// <summary>
		/// Returns 1000 ms normally and 2000 ms when more than 175 units exist. For example, 175
		/// units gives 1000 and 176 gives 2000. A change from the previous result is printed once.
		/// </summary>
		static public int GetTimerPollRate() {
			int retVal = 1000;
			var countOfUnits = LoadBanks.CountOfLoadBanks;
			if ( countOfUnits > 175 ) {
				retVal = 2000;
			}

			if ( retVal != LastUsedPollerRate ) {
				Console.WriteLine( DateTime.Now.ToString() + " ::: GetTimerPollRate() " + LastUsedPollerRate.ToString() + " => " + retVal.ToString() );
				LastUsedPollerRate = retVal;
			}


			return retVal;
		}

		/// <summary>
		/// The bounds check keeps a stale index from setting FirstDisplayedScrollingRowIndex
		/// outside the grid's rows, for example after the table shrank.
		/// </summary>
		static void AdjustDisplayedRow( DataGridView dgv, int RowIDX ) {
			if ( dgv != null && dgv.Rows.Count > 0 && dgv.Rows.Count > RowIDX && RowIDX > -1 ) {
				dgv.FirstDisplayedScrollingRowIndex = RowIDX;
			}
		}
		/// <summary>
		/// The offset is applied only when positive; zero or negative leaves the scroll offset that
		/// the column index set.
		/// </summary>
		static void AdjustDisplayedColumn( DataGridView dgv, int ColIDX, int ExtraColOffset ) {
			if ( dgv != null && dgv.Columns.Count > 0 && dgv.Columns.Count > ColIDX && ColIDX > -1 ) {
				dgv.FirstDisplayedScrollingColumnIndex = ColIDX;
				int Junk = dgv.DisplayedColumnCount( true ); // needed to get things to correct after init above
				if ( ExtraColOffset > 0 ) {
					dgv.HorizontalScrollingOffset = ExtraColOffset;
				}
			}
		}
		/// <summary>
		/// Moves the BindingSource position to the row whose unique column equals the stored value.
		/// A null oUniqueID gives an empty column name, which the grid does not contain, so nothing
		/// happens. If the value is not found, the position is left as it was and a console line is
		/// printed.
		/// </summary>
		static public void SelectBasedOn( DataGridView dgv, UniqueDataRowID oUniqueID ) {
			string UniqueColName = oUniqueID?.ColumnName ?? "";
			var UniqueColValue = oUniqueID?.ColumnValue;

			BindingSource bs = dgv?.DataSource as BindingSource;
			if ( dgv != null && dgv.Columns.Contains( UniqueColName ) ) {
				// bs and uniqueid both exist
				if ( bs != null ) {
					// get the Idx
					int idxNetLill = bs.Find( UniqueColName, UniqueColValue );

					if ( idxNetLill != -1 ) {
						// maintain the old on, if found
						bs.Position = idxNetLill;
					} else {
						Console.WriteLine( DateTime.Now.ToString() + " ::: PROBLEM! ProgSelect: [" + UniqueColValue?.ToString() + "]  NOT FOUND!" );
					}
				}
			}
		}
		/// <summary>
		/// Stores the unique value of the current row in oUniqueID. It reads the value from the
		/// underlying DataRow when the grid is bound to a DataTable, or to a BindingSource over a
		/// DataView. Otherwise it falls back to the cell value of a grid column with that name.
		/// </summary>
		static public void GrabSelection( DataGridView dgv, UniqueDataRowID oUniqueID) {
			DataTable dt = dgv?.DataSource as DataTable;
			if ( dt == null ) {
				dt = ( (dgv?.DataSource as BindingSource)?.DataSource as DataView )?.Table;
			}

			if ( dt != null && dt.Columns.Contains( oUniqueID.ColumnName ) ) {
				// DataTable contains it already
				// clear it first
				oUniqueID.ColumnValue = null;
				DataRow dr = (dgv?.CurrentRow?.DataBoundItem as DataRowView)?.Row;
				if ( dr != null ) {
					oUniqueID.ColumnValue = dr[ oUniqueID.ColumnName ];
					Console.WriteLine( DateTime.Now.ToString() + " ::: Marking Source: [" + oUniqueID.ColumnValue?.ToString() + "]" );
				}
			} else if ( dgv != null && oUniqueID != null && dgv.Columns.Contains( oUniqueID.ColumnName ) ) {
				// clear it first
				oUniqueID.ColumnValue = null;
				if ( dgv.CurrentRow != null ) {
					// DataTable doesn't contain it, let's add it for later
					oUniqueID.ColumnValue = dgv.CurrentRow.Cells[ oUniqueID.ColumnName ].Value;
					Console.WriteLine( DateTime.Now.ToString() + " ::: Marking UI: [" + oUniqueID.ColumnValue?.ToString() + "]" );
				}

			}
		}


		/// <summary>
		/// With AllowEvents false, list-change events are suppressed, so data updates do not redraw
		/// the grid. With true, it records the grid's scroll state, re-enables events, refreshes
		/// values, restores the first visible row and column and the horizontal offset, and then
		/// reselects the row whose value GrabSelection stored in the same UniqueDataRowID.
		/// </summary>
		static public void PayAttentionToBindingSource( BindingSource bs, DataGridView dgv, bool AllowEvents, UniqueDataRowID oUniqueID) {
			if ( bs != null ) {
				if ( !AllowEvents ) {
					bs.RaiseListChangedEvents = false;
				} else {

					// The state is captured before ResetBindings, because the reset can move the
					// grid's scroll position and current row.
					dgvState dgvSt = new dgvState();
					if ( dgv != null ) {
						dgvSt.Parse( dgv );
					}

					bs.RaiseListChangedEvents = true;
					bs.ResetBindings( false );            // resets data only


					if ( dgv != null ) {
						AdjustDisplayedRow( dgv, dgvSt.rowIDX );
						AdjustDisplayedColumn( dgv, dgvSt.colIDX, dgvSt.horizScroll );
						string UniqueColName = oUniqueID?.ColumnName ?? "";
						if ( oUniqueID != null && dgv.Columns.Contains( UniqueColName ) ) {
							var UniqueColValue = oUniqueID?.ColumnValue;
							int idxNetLill = bs.Find( UniqueColName, UniqueColValue );

							// When the stored value is not found (or was null), the position is
							// left wherever the reset put it.
							if ( idxNetLill > -1 ) {
								bs.Position = idxNetLill;
							}
						}
					}
				}
			}
		}





		/// <summary>
		/// Under lock_NON_UIThing, refreshes the poller data table and then the group totals in one
		/// pass, timing each step separately. The stopwatch is restarted between steps, so each
		/// span covers only its own call.
		/// </summary>
		static public void ThingsThatHappenWithoutUI( string strWhoIsCallingMe ) {
			lock ( lock_NON_UIThing ) {
				bool bEnableLogging = SettingsHandler.Nodes.EnableTrendingLogs;
				Stopwatch sw = new Stopwatch();
				sw.Start();

				Poller.UpdatePollerDataTable( strWhoIsCallingMe, bEnableLogging );
				TimeSpan LoadbankDT_MS = sw.Elapsed;
				sw.Restart();


				Groups.UpdateGroupTotals( bEnableLogging );
				TimeSpan GroupDT_MS = sw.Elapsed;
				sw.Restart();



				bool bPrintLogs = false;
				if ( LoadbankDT_MS > tsMaxLoadbankUpdate ) {
					tsMaxLoadbankUpdate = LoadbankDT_MS;
					bPrintLogs = true;
				}

				if ( GroupDT_MS > tsMaxGroupUpdate ) {
					tsMaxGroupUpdate = GroupDT_MS;
					bPrintLogs = true;
				}

				// Prints only when a duration set a new maximum and trending logging is on.
				// Because the maxima start at zero, the first call with a nonzero time always
				// prints.
				if ( bPrintLogs & bEnableLogging ) {
					Console.WriteLine( DateTime.Now.ToString() + " ::: Update LB/Groups = " + LoadbankDT_MS.TotalMilliseconds.ToString() + "ms and " + GroupDT_MS.TotalMilliseconds.ToString() + "ms" );
				}
			}
		}




		/// <summary>
		/// Every check runs, and any failure makes the result false. Simple checks reject ohms
		/// meters, models 10001 and 10002, and a blank serial. Full checks also require a connected
		/// socket, a payload that parsed as True, and no NaN in voltage, current, watts or VAR.
		/// </summary>
		static public bool isLoggableUnit( LoadbankTCPThreadConnection lttc, bool OnlySimpleChecks ) {
			bool bRetVal = true;


			LoadbankModelData lmd = lttc.LastModel;
			LoadbankPayloadData lpd = lttc.LastPayload;



			if ( lmd.isOhmsMeter  // OhmsMeters don't have all the discrete or numeric data that the LoadBank DataRecord should have
					|| lmd.iModel == 10001 // often find this in the wild
					|| lmd.iModel == 10002 // often find this in the wild
					|| string.IsNullOrEmpty( lmd.SerialNumber.Trim() ) // can't assume that anything that comes in is correct or in usable format
				) {
				bRetVal = false;
			}



			if ( !OnlySimpleChecks ) {
				if ( !( lttc.SocketConnected ) ) {
					bRetVal = false;
				}
				if ( lpd.ValidParse != ValidParseEnum.True ) {
					bRetVal = false;
				}

				if ( Double.IsNaN( lpd.AverageVoltage ) || Double.IsNaN( lpd.AverageCurrent ) || Double.IsNaN( lpd.TotalWatts ) || Double.IsNaN( lpd.TotalVAR ) ) {
					bRetVal = false;
				}
			}



			return bRetVal;
		}
		/// <summary>
		/// The same rule for Sigma connections, except that the simple checks need a non-blank
		/// serial and a MAC that is neither blank nor twelve zeros.
		/// </summary>
		static public bool isLoggableUnit( SigmaTCPThreadConnection sttc, bool OnlySimpleChecks ) {
			bool bRetVal = true;

			SigmaFullPayload lpd = sttc.LastGlobalPayload;
			string strSigmaMAC = sttc.MAC.Trim();


			if ( string.IsNullOrEmpty( sttc.SerialNumber.Trim() ) // can't assume that anything that comes in is correct or in usable format
				|| string.IsNullOrEmpty(strSigmaMAC) || strSigmaMAC.Equals("000000000000") ) {
				bRetVal = false;
			}



			if ( !OnlySimpleChecks ) {
				if ( !( sttc.SocketConnected ) ) {
					bRetVal = false;
				}
				if ( lpd.ValidParse != ValidParseEnum.True ) {
					bRetVal = false;
				}

				if ( Double.IsNaN( lpd.AverageVoltage ) || Double.IsNaN( lpd.AverageCurrent ) || Double.IsNaN( lpd.TotalWatts ) || Double.IsNaN( lpd.TotalVAR ) ) {
					bRetVal = false;
				}
			}



			return bRetVal;
		}



		/// <summary>
		/// For each active connection, looks up its group and detail objects and, if the unit
		/// passes the full checks, adds one record stamped with the current time to the trending
		/// log. Connections of any other type are skipped.
		/// </summary>
		static public void AddLoadbankLogEntries() {
			aTCPThread[] units = LoadBanks.GetActiveConnections();

			for ( int i = 0; i < units.Length; ++i ) {
				aTCPThread con = units[ i ];
				Groups.GroupObject gp =  Groups.GetGroupInfoFromLoadbank( con );
				DetailObject detL = GetObjectFromConnection( con );
				if ( con is LoadbankTCPThreadConnection lttc ) {
					if ( isLoggableUnit( lttc, false ) ) {
						LoadbankRecord lr = new LoadbankRecord();
						LoadbankRecord.FromObjects( lr, DateTime.Now, lttc, gp, detL, 1u );
						TrendingLog.AddLoadbankRecord( lttc, lr );
					}
				} else if ( con is SigmaTCPThreadConnection sttc ) {
					if ( isLoggableUnit( sttc, false ) ) {
						LoadbankRecord lr = new LoadbankRecord();
						LoadbankRecord.FromObjects( lr, DateTime.Now, sttc, gp, detL, 1u );
						TrendingLog.AddLoadbankRecord( sttc, lr );
					}
				}
			}
		}

		/// <summary>
		/// Handles the flags first: it clears the averages, zeroes the counter, then writes the
		/// interval information. After that it advances the counter by 500 and writes both file
		/// sets once the counter reaches the interval. For example, with a 2000 interval, calls one
		/// to three reach 500, 1000 and 1500, and the fourth reaches 2000, writes and resets. An
		/// interval of 500 or less writes on every call.
		/// </summary>
		static public void HandleWritingTrendingLogs() {
			bool bEnableTrendingLogs = SettingsHandler.Nodes.EnableTrendingLogs;
			uint uiTimerSetting = SettingsHandler.Nodes.TrendingLogInterval;

			TimeSpan tsLB_WriteTime = TimeSpan.Zero;
			TimeSpan tsGR_WriteTime = TimeSpan.Zero;
			TimeSpan tsLB_SearchTime = TimeSpan.Zero;
			TimeSpan tsGR_SearchTime = TimeSpan.Zero;
			bool bPrintLogs = false;

			Stopwatch swLogTimer = new Stopwatch();
			swLogTimer.Start();


			if ( FLAG_ClearLoggingAverages ) {
				TrendingLog.ClearLoggingDataLoadbanks();
				TrendingLog.ClearLoggingDataGroups();
				FLAG_ClearLoggingAverages = false;
			}
			if ( FLAG_CorrectTheLoggingInterval ) {
				GroupUpdateMS = 0;// zero this so later code will do the status updates correctly
				FLAG_CorrectTheLoggingInterval = false;
			}
			if ( FLAG_WriteTheLogInterval ) {
				TrendingLog.WriteLoadbankLogIntervals( uiTimerSetting );
				tsLB_SearchTime = swLogTimer.Elapsed;
				swLogTimer.Restart();
				TrendingLog.WriteGroupLogIntervals( uiTimerSetting );
				tsGR_SearchTime = swLogTimer.Elapsed;
				swLogTimer.Restart();
				FLAG_WriteTheLogInterval = false;
			}
			if ( bEnableTrendingLogs ) {
				GroupUpdateMS += 500; // the timer ticks at 500ms
				if ( GroupUpdateMS >= uiTimerSetting ) {
					DateTime dtNow = DateTime.Now;

					TrendingLog.WriteLoadbankEntriesToFiles( dtNow, uiTimerSetting );
					tsLB_WriteTime = swLogTimer.Elapsed;
					swLogTimer.Restart();
					TrendingLog.WriteGroupEntriesToFiles( uiTimerSetting );
					tsGR_WriteTime = swLogTimer.Elapsed;
					swLogTimer.Restart();

					GroupUpdateMS = 0;
				}
			}
			// Only file-write times feed the maxima; when nothing was written they stay zero and
			// cannot raise them.
			if ( tsLB_WriteTime > tsMaxLoadbankLogs ) {
				tsMaxLoadbankLogs = tsLB_WriteTime;
				bPrintLogs = true;
			}

			if ( tsGR_WriteTime > tsMaxGroupLogs ) {
				tsMaxGroupLogs = tsGR_WriteTime;
				bPrintLogs = true;
			}
			if ( bPrintLogs & bEnableTrendingLogs ) {
				Console.WriteLine( DateTime.Now.ToString() + " ::: Write LB/Groups = " + tsLB_WriteTime.TotalMilliseconds.ToString() + "ms and " + tsGR_WriteTime.TotalMilliseconds.ToString() + "ms" );
			}
			swLogTimer.Stop();
		}




		/// <summary>
		/// Loads groups, details and settings from the auto-save file only when the startup setting
		/// is on. It returns false when the setting is off or the load did not succeed.
		/// </summary>
		static public bool AutoLoadCluster() {
			bool bRetVal = false;

			if ( SettingsHandler.Nodes.AutoLoadConfigurationOnStartup ) {
				string strFullFilename = GetAutoSaveFileName( null );
				bRetVal = LoadClusterFromFile( strFullFilename, true, true, true );
			}
			return bRetVal;
		}
		/// <summary>
		/// Writes the auto-save file only when the on-change setting is on, and returns false
		/// otherwise or on a failed save.
		/// </summary>
		static public bool AutoSaveCluster() {
			bool bRetVal = false;

			if ( SettingsHandler.Nodes.AutoSaveConfigurationOnChange ) {
				string strFullFilename = GetAutoSaveFileName( null );
				bRetVal = SaveClusterToFile( strFullFilename );
			}

			return bRetVal;
		}
		/// <summary>
		/// Saves to a file named AutoSave_yyyyMMdd_HHmmss.xml (24-hour time), so earlier backups
		/// are not overwritten.
		/// </summary>
		static bool BackupCluster() {
			bool bRetVal = false;

			string strFullFilename = GetAutoSaveFileName( DateTime.Now );
			bRetVal = SaveClusterToFile( strFullFilename );

			return bRetVal;
		}

		/// <summary>
		/// Takes the save tables of the details and groups, clears their rows while keeping their
		/// columns, and picks them by table name. It then feeds these empty tables, with the
		/// default settings table, back through each SetDataFromSave. AutoSaveCluster then writes
		/// the emptied state, but only if auto-save on change is enabled.
		/// </summary>
		static public void ResetAllData() {
			DataTable dtEntry = null;
			DataTable dtGroup = null;
			DataTable dtLoadbankDetail = null;
			DataTable dtSettingsHandler = null;

			DataTable dtTemperatureSetup = null;
			DataTable dtCxEntry = null;

			DataTable[] dtSettingsDefaults = GetDefaultData();
			DataTable[] dtLB = Nodes.LoadbankDetails.GetSaveData();
			DataTable[] dtGR = Groups.GetSaveData();
			dtSettingsHandler = dtSettingsDefaults[ 0 ];

			// clear the same data and save it to the file (backup)
			foreach ( DataTable dt in dtLB ) {
				dt.Rows.Clear();
				if ( dt.TableName == "LoadbankDetail" ) {
					dtLoadbankDetail = dt;
				}
			}
			foreach ( DataTable dt in dtGR ) {
				dt.Rows.Clear();
				if ( dt.TableName == "Entry" ) {
					dtEntry = dt;
				}
				if ( dt.TableName == "Group" ) {
					dtGroup = dt;
				}
				if ( dt.TableName == "TemperatureSetup" ) {
					dtTemperatureSetup = dt;
				}
				if ( dt.TableName == "CxEntry" ) {
					dtCxEntry = dt;
				}
			}

			Groups.SetDataFromSave( dtGroup, dtEntry, dtTemperatureSetup, dtCxEntry, true );
			Nodes.LoadbankDetails.SetDataFromSave( dtLoadbankDetail, true );
			SettingsHandler.SetDataFromSave( dtSettingsHandler, true );

			AutoSaveCluster();
		}
		/// <summary>
		/// A missing file returns false and changes nothing. Otherwise each known table is copied
		/// out of the read DataSet and applied: groups first, then settings, then loadbank details,
		/// then saved IPs. Each load flag controls whether its section is applied. Security and
		/// other exceptions are shown in a message box and give false.
		/// </summary>
		static public bool LoadClusterFromFile( string strFullFilename, bool LoadGroupSettings, bool LoadLoadbankDetails, bool LoadSettingsHandler ) {
			// Load our custom config settings
			// if there was an error with the file, then load the defaults instead
			bool bRetVal = false;

			DataTable dtVersion = null;
			DataTable dtGroup = null;
			DataTable dtEntry = null;
			DataTable dtTemperatureSetup = null;
			DataTable dtCxEntry = null;
			DataTable dtNickname = null;
			DataTable dtLoadbankDetail = null;
			DataTable dtSettingsHandler = null;
			DataTable dtSavedIPs = null;

			try {
				if ( File.Exists( strFullFilename ) ) {
					// open the file
					DataSet ds = new DataSet();
					try {
						XmlReaderSettings xrs = new XmlReaderSettings();
						using ( XmlReader xmlfile = XmlReader.Create( strFullFilename, xrs ) ) {
							// A read error is swallowed, leaving the DataSet partly filled or
							// empty. The tables it lacks stay null and are still passed to the
							// SetDataFromSave calls that were requested.
							ds.ReadXml( xmlfile );
						}
					} catch ( Exception ) {
					}

					if ( ds.Tables.Contains( "Version" ) ) {
						// Copy detaches each table from the temporary DataSet so it can be handed
						// on alone.
						dtVersion = ds.Tables[ "Version" ].Copy();
					}

					if ( ds.Tables.Contains( "Group" ) ) {
						dtGroup = ds.Tables[ "Group" ].Copy();
					}
					if ( ds.Tables.Contains( "Entry" ) ) {
						dtEntry = ds.Tables[ "Entry" ].Copy();
					}
					if ( ds.Tables.Contains( "TemperatureSetup" ) ) {
						dtTemperatureSetup = ds.Tables[ "TemperatureSetup" ].Copy();
					}
					if ( ds.Tables.Contains( "CxEntry" ) ) {
						dtCxEntry = ds.Tables[ "CxEntry" ].Copy();
					}
					if ( ds.Tables.Contains( "Nickname" ) ) {
						dtNickname = ds.Tables[ "Nickname" ].Copy();
					}
					if ( ds.Tables.Contains( "LoadbankDetail" ) ) {
						dtLoadbankDetail = ds.Tables[ "LoadbankDetail" ].Copy();
					}
					if ( ds.Tables.Contains( "SettingsHandler" ) ) {
						dtSettingsHandler = ds.Tables[ "SettingsHandler" ].Copy();
					}
					if ( ds.Tables.Contains( "SavedIP" ) ) {
						dtSavedIPs = ds.Tables[ "SavedIP" ].Copy();
					}

					// load the Group and Entry data first
					if ( LoadGroupSettings ) {
						Groups.SetDataFromSave( dtGroup, dtEntry, dtTemperatureSetup, dtCxEntry, true );
					}

					if ( LoadSettingsHandler ) {
						SettingsHandler.SetDataFromSave( dtSettingsHandler, true );
					}

					// then load the LoadbankDetail data, it will fall back to the old nicknames if need be
					if ( LoadLoadbankDetails ) {
						if ( dtLoadbankDetail != null ) {
							Nodes.LoadbankDetails.SetDataFromSave( dtLoadbankDetail, true );
						} else {
							// Used when the file has no LoadbankDetail table; this can pass null
							// when the file has no Nickname table either.
							Nodes.LoadbankDetails.SetDataFromSave( dtNickname, true );
						}
					}

					// and then load the extra stuff if we have it so we can set it
					if ( dtSavedIPs != null ) {
						// The local variable hides the static field of the same name, so the field
						// is written through the class name.
						Nodes.dtSavedIPs = dtSavedIPs;
					}



					// logic...   must use short-circuit binary op, bitwise doesn't shortcut

					bool bG1 = dtGroup != null && dtEntry != null;
					bool bG2 = dtTemperatureSetup != null;
					bool bG3 = dtCxEntry != null;    // don't care about CX...  always goes in...  yay
					bool bR1 = dtVersion != null;


					// for evaluating what happens in the Sets above
					bool bS1 = LoadGroupSettings && bG1 || !LoadGroupSettings; // settings second
					bool bL1 = dtLoadbankDetail != null && LoadLoadbankDetails || !LoadLoadbankDetails;     // detail third
					bool bL2 = dtNickname != null && LoadLoadbankDetails || !LoadLoadbankDetails;  // nick fourth
					bool bL3 = bL1 | bL2;                          // either/or for detail/nick   
					bool bL4 = (!LoadSettingsHandler) || ( LoadSettingsHandler && dtSettingsHandler != null );

					bRetVal = bR1 && bS1 && bL3 && bL4;
				}
			}
			catch ( SecurityException ex ) {
				string theMessage = MethodBase.GetCurrentMethod().Name + "()\r\n" +
					GetContolledFolderAccessMessage();
				ReportException( theMessage, ex );
			} catch ( Exception ee ) {
				ReportException( MethodBase.GetCurrentMethod().Name + "()", ee );
			}

			return bRetVal;
		}
		/// <summary>
		/// Builds a DataSet named MasterSettings from a copy of the version table and the save
		/// tables of settings, details and groups. When reconnect-on-startup is set, it adds a
		/// SavedIP table built from the poller rows. It returns true only after the XML write
		/// completes.
		/// </summary>
		static public bool SaveClusterToFile( string strFullFilename ) {
			bool bRetVal = false;

			try {
				Console.WriteLine( DateTime.Now.ToString() + " ::: SaveClusterToFile()" );
				DataSet ds = new DataSet( "MasterSettings" );

				ds.Tables.Add( dtVersion.Copy() );

				ds.Tables.AddRange( SettingsHandler.GetSaveData() );
				ds.Tables.AddRange( Nodes.LoadbankDetails.GetSaveData() );
				ds.Tables.AddRange( Groups.GetSaveData() );

				if ( SettingsHandler.Connection.ReconnectToLoadbanksOnStartup ) {
					DataTable dtSavedIPs = new DataTable( "SavedIP" );
					dtSavedIPs.Columns.Add( "IPAddress" );
					dtSavedIPs.Columns.Add( "MAC" );
					dtSavedIPs.Columns.Add( "WhatAmI" ).DefaultValue = "iLB";
					// The poller table is locked for the whole loop so its rows cannot change
					// while they are copied.
					lock ( Poller.lock_dtPoller ) {
						DataTable dt = Poller.GetPollerDataTable();
						foreach ( DataRow drP in dt.Rows ) {
							DataRow dr = dtSavedIPs.NewRow();
							String str_IPAddress = drP[ "IPAddress" ]?.ToString() ?? "";
							String str_MAC = drP[ "MAC" ]?.ToString() ?? "";
							String WhatAmI = "iLB";
							// A live connection object overrides the row's IP and MAC. Sigma units
							// are tagged SigmaG; every other row keeps iLB.
							if ( drP[ "Obj" ] is aTCPThread con ) {
								str_IPAddress = con.IPAddressString; // these should really be the same
								if ( con is LoadbankTCPThreadConnection lttc ) {
									str_MAC = lttc.LastModel.MAC;
									WhatAmI = "iLB";
								} else if ( con is SigmaTCPThreadConnection sttc ) {
									str_MAC = sttc.MAC;
									WhatAmI = "SigmaG";

								}
							}



							// A blank MAC, or one starting with 0000, is only reported; the row is
							// still saved.
							if ( str_MAC == "" || str_MAC.StartsWith( "0000" ) ) {
								Console.WriteLine( DateTime.Now.ToString() + " ::: [" + str_IPAddress + "] SaveClusterToFile() has a blank MAC address" );
							}
							dr[ "IPAddress" ] = str_IPAddress;
							dr[ "MAC" ] = str_MAC;
							dr[ "WhatAmI" ] = WhatAmI;
							dtSavedIPs.Rows.Add( dr );
						}
					}
					ds.Tables.Add( dtSavedIPs );
				}
				// Writing the schema lets ReadXml restore the column types, such as the double
				// Version and the DateTime Date, on load.
				ds.WriteXml( strFullFilename, XmlWriteMode.WriteSchema );
				bRetVal = true;
			}
			catch ( SecurityException ex ) {
				string theMessage = MethodBase.GetCurrentMethod().Name + "()\r\n" +
					GetContolledFolderAccessMessage();
				ReportException( theMessage, ex );
			} catch ( Exception ee ) {
				ReportException( MethodBase.GetCurrentMethod().Name + "()", ee );
			}

			return bRetVal;
		}

		static public string GetLiveChartDataSnapFilename() {
			return Path.Combine( GetLiveChartsDirectory() , strLiveChartsSnapDataXMLFilename );
		}
		static public string GetLiveChartPNGSnapFilename() {
			return Path.Combine( GetLiveChartsDirectory() , strLiveChartsSnapDataPNGFilename );
		}
		static public string GetAutoSaveLiveChartSettingsFilename() {
			return Path.Combine( GetLiveChartsDirectory(), strAutoSaveLiveChartSettingsFilename );
		}


		/// <summary>
		/// The script auto-save lives directly in the documents storage folder, not in a subfolder.
		/// </summary>
		static public string GetAutoSaveScriptFilename() {
			return Path.Combine( GetDocumentsStorageDirectory() , strAutoSaveScriptFilename );
		}
		/// <summary>
		/// With null, returns the documents folder path plus AutoSave.xml. With a time, it returns
		/// AutoSave_ followed by that time as yyyyMMdd_HHmmss and .xml, in the same folder.
		/// </summary>
		static string GetAutoSaveFileName( DateTime? dt ) {
			string strFullFilename = "";

			string strDocsStore = GetDocumentsStorageDirectory();
			strFullFilename = Path.Combine( strDocsStore , strAutoSaveFilename );
			if ( dt != null ) {
				strFullFilename = Path.Combine( strDocsStore, Path.GetFileNameWithoutExtension( strFullFilename ) );
				strFullFilename += "_" + ( ( DateTime )dt ).ToString( "yyyyMMdd_HHmmss" ) + ".xml";
			}


			return strFullFilename;
		}
		/// <summary>
		/// Application.CompanyName comes from the entry assembly's company attribute and forms the
		/// first folder level.
		/// </summary>
		static public string GetCompanyName() {
			return Application.CompanyName;
		}

		static public string GetProductName() {
			return "LoadbankUI";
		}
		/// <summary>
		/// My Documents, then company, then product, created if absent. An exception from
		/// CreateDirectory here is not caught and reaches the caller.
		/// </summary>
		static public string GetDocumentsStorageDirectory() {
			string RootPath = System.Environment.GetFolderPath( System.Environment.SpecialFolder.Personal );
			string CompanyPath = GetCompanyName();
			string ProductPath = GetProductName();
			RootPath = Path.Combine( RootPath, CompanyPath, ProductPath );
			if ( !Directory.Exists( RootPath ) ) {
				Directory.CreateDirectory( RootPath );
			}
			return RootPath;
		}
		/// <summary>
		/// The same company and product layout, but under the local application data folder.
		/// </summary>
		static string GetLocalAppStorageDirectory() {
			string RootPath = System.Environment.GetFolderPath( System.Environment.SpecialFolder.LocalApplicationData );
			string CompanyPath = GetCompanyName();
			string ProductPath = GetProductName();
			RootPath = Path.Combine( RootPath, CompanyPath, ProductPath );
			if ( !Directory.Exists( RootPath ) ) {
				Directory.CreateDirectory( RootPath );
			}
			return RootPath;
		}
		/// <summary>
		/// The subfolder helpers catch and print a folder-creation error and still return the path.
		/// A caller can therefore receive a folder that does not exist.
		/// </summary>
		static public string GetSysLogsDirectory() {
			string strSystemLogDir = Path.Combine( GetDocumentsStorageDirectory() , "SysLog" );
			if ( !Directory.Exists( strSystemLogDir ) ) {
				try {
					Directory.CreateDirectory( strSystemLogDir );
				} catch ( Exception e ) {
					Console.WriteLine( DateTime.Now.ToString() + " ::: GetSysLogsDirectory() => " + e?.ToString() );
				}
			}

			return strSystemLogDir;
		}
		static public string GetLiveChartsDirectory() {
			string strLiveChartsDir = Path.Combine( GetDocumentsStorageDirectory(), "LiveCharts" );
			if ( !Directory.Exists( strLiveChartsDir ) ) {
				try {
					Directory.CreateDirectory( strLiveChartsDir );
				} catch ( Exception e ) {
					Console.WriteLine( DateTime.Now.ToString() + " ::: GetLiveChartsDirectory() => " + e?.ToString() );
				}
			}

			return strLiveChartsDir;
		}
		static public string GetTrendingLogsDirectory() {
			string strTrendingLogsDir = Path.Combine( GetDocumentsStorageDirectory() , "Trending" );
			if ( !Directory.Exists( strTrendingLogsDir ) ) {
				try {
					Directory.CreateDirectory( strTrendingLogsDir );
				} catch ( Exception e ) {
					Console.WriteLine( DateTime.Now.ToString() + " ::: GetTrendingLogsDirectory() => " + e?.ToString() );
				}
			}

			return strTrendingLogsDir;
		}
		/// <summary>
		/// Builds Trending/SubDir under the documents folder, creating Trending first through
		/// GetTrendingLogsDirectory.
		/// </summary>
		static string GetTrendingLogSubdirectory( string SubDir ) {
			string strFullDirectory = Path.Combine( GetTrendingLogsDirectory(), SubDir );
			if ( !Directory.Exists( strFullDirectory ) ) {
				try {
					Directory.CreateDirectory( strFullDirectory );
				} catch ( Exception e ) {
					Console.WriteLine( DateTime.Now.ToString() + " ::: GetTrendingLogSubdirectory(" + SubDir + ") => " + e?.ToString() );
				}
			}

			return strFullDirectory;
		}
		static public string GetTrendingDirectory_Loadbanks() {
			return GetTrendingLogSubdirectory( "Loadbanks" );
		}
		static public string GetTrendingDirectory_Groups() {
			return GetTrendingLogSubdirectory( "Groups" );
		}
		static public string GetTrendingDirectory_Peripherals() {
			return GetTrendingLogSubdirectory( "Peripherals" );
		}

		static public string Get_CustomHTML_Directory() {
			string strCustomHTML = Path.Combine( GetDocumentsStorageDirectory() , "CustomHTML" );
			if ( !Directory.Exists( strCustomHTML ) ) {
				try {
					Directory.CreateDirectory( strCustomHTML );
				} catch ( Exception e ) {
					Console.WriteLine( DateTime.Now.ToString() + " ::: Get_UserHTML_Directory() => " + e?.ToString() );
				}
			}

			return strCustomHTML;
		}

		static public string Get_LBLogs_Directory() {

			string RootPath = Path.Combine( GetDocumentsStorageDirectory(), "Logs" );
			if ( !Directory.Exists( RootPath ) ) {
				try {
					Directory.CreateDirectory( RootPath );
				} catch ( Exception e ) {
					Console.WriteLine( DateTime.Now.ToString() + " ::: Get_LBLogs_Directory() => " + e?.ToString() );
				}
			}

			return RootPath;
		}

		/// <summary>
		/// Shows a modal box owned by Program.FormForIOwner with the message and the full exception
		/// text; the calling thread waits until the box is dismissed.
		/// </summary>
		static void ReportException( string msg, Exception ee ) {
			MessageBox.Show( Program.FormForIOwner, msg + "\r\n" + ee?.ToString(), "ReportException!" );
		}



		/// <summary>
		/// Sends the call to the overload for the connection's concrete type; a connection of any
		/// other type does nothing.
		/// </summary>
		static public void LocateUnit( IWin32Window owner, MsgBox myMsgBox, aTCPThread con ) {
			if ( con is LoadbankTCPThreadConnection lttc ) {
				LocateUnit( owner, myMsgBox, lttc );
			} else if ( con is SigmaTCPThreadConnection sttc ) {
				LocateUnit( owner, myMsgBox, sttc );
			}
		}
	}
}
