/*
 * Collects tuner callbacks for elementary streams, network services, channel descriptions and
 * program guide events into shared lists, then turns those lists into display cells for the TV and
 * record panels. Guide events are kept per channel, sorted by start time and pruned of ended
 * events, under m_EPGDataListAccessLock, and iCurrPvwSource picks the TV lists when 0 and the RD
 * lists otherwise. A timer-driven scan tunes each channel that has no on-air event yet, so the
 * device can deliver fresh guide data. When the scan passes the last channel, it restores audio
 * and controls, rebuilds the on-air list and retunes the channel from before the scan. Title
 * button commands go to help, screen sizing, minimize or schedule mode.
 */
using System;
using System.IO;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Printing;
using Microsoft.Win32;
using NS_ManagedEagleDTV;

namespace Syriren
{
	public partial class MainApp : Form
	{
		/// <summary>
		/// The event is ignored unless it belongs to the service currently tuned. The audio and
		/// video flags are set before the duplicate check, so a repeated event still marks them.
		/// Outside a scan, a video stream also calls UpdateVideoScreen(true).
		/// </summary>
		private void UpdatePMTESCallbackEvent( M_PMT_ESEventInfo es )
		{
			M_struct_ServiceID	serviceID = new M_struct_ServiceID();
			m_EagleDTV.GetServiceID( serviceID );

			if( serviceID.iServiceID != es.iServiceID )
				return;

			m_iCurrCopyGenStatus = es.iCopyGenStatus;
		
			if( !m_bScanInPrgs )
			{
				if( es.ptPIDType == M_PIDType.M_PT_AUDIO )
					m_bCurrPrgmHasAudio = true;

				if( es.ptPIDType == M_PIDType.M_PT_VIDEO )
				{
					m_bCurrPrgmHasVideo = true;
					UpdateVideoScreen( true );
				}
			}
			
			// An entry counts as a duplicate when both service id and PID match. Only new pairs
			// are appended, under m_PMTESInfoAccessLock.
			foreach ( M_PMT_ESEventInfo esInfo in m_PMTESInfoList )
			{
				if( esInfo.iServiceID == es.iServiceID && esInfo.iPID == es.iPID )
					return;
			}

			lock( m_PMTESInfoAccessLock ) m_PMTESInfoList.Add( es );
		}

		/// <summary>
		/// Sorts network services into m_TVNITServiceInfoList when the Remokon number is below 100
		/// and into m_RDNITServiceInfoList otherwise; for example, 101 goes to the RD list. Each
		/// list is kept ordered by Remokon number, with no two entries sharing a service id.
		/// </summary>
		private void UpdateNITSLCallbackEvent( M_NIT_ServiceInfo svc )
		{
			ArrayList			svcList = null;

			if( svc.szServiceName == "0" )
				return;

			if( svc.iRemokonChnNum < 100 )
				svcList = m_TVNITServiceInfoList;
			else
				svcList = m_RDNITServiceInfoList;

			foreach ( M_NIT_ServiceInfo nitSvr in svcList )
			{
				if( nitSvr.iServiceID == svc.iServiceID )
					return;
			}

			{
				if( svcList.Count == 0 )
					svcList.Add( svc );
				else
				{
					int		i = 0;
					int		insertPos = -1;
					// The new service goes before the first entry with a strictly greater number,
					// so it lands after any entries with an equal number. With numbers 1, 3, 3, 5,
					// a new 3 ends up at index 3.
					foreach ( M_NIT_ServiceInfo tmpSvr in svcList )
					{
						if( tmpSvr.iRemokonChnNum > svc.iRemokonChnNum )
						{
							insertPos = i;
							break;
						}
						i++;
					}

					if( insertPos == -1 )
						svcList.Add( svc );
					else
						svcList.Insert( insertPos, svc );
				}

				// Set only when a service was actually added, since every duplicate returns
				// earlier.
				m_bNITUpdated = true;
			}
		}

		private void UpdateFileCallbackEvent( int iType )
		{
			UpdateRecordedFilePanel( iType );
		}

		/// <summary>
		/// Copies the device channel record into an SDTChannelInfo and stores it in
		/// m_SDTChnInfoList in ascending Remokon order. A record whose Remokon number is already
		/// listed is dropped, even if its other fields differ.
		/// </summary>
		private void UpdateSDTChannelInfo( M_EPGChannelInfo eci )
		{
			SDTChannelInfo	sdtInfo;
			
            sdtInfo = new SDTChannelInfo();
			sdtInfo.iRemokonChnNum  = eci.iRemokonChnNum;
			sdtInfo.iFreqChnNum		= eci.iFreqChnNum;
			sdtInfo.strChnName		= eci.name;
			sdtInfo.strChnProviderName = eci.provider;
			sdtInfo.iChnType		= eci.type;
			sdtInfo.strSvcIDs		= eci.serviceIds;

			if( m_SDTChnInfoList.Count == 0 )
			{
				m_SDTChnInfoList.Add( sdtInfo );
				return;
			}
			
			foreach ( SDTChannelInfo sdtChnInfo in m_SDTChnInfoList )
			{
				if( sdtInfo.iRemokonChnNum == sdtChnInfo.iRemokonChnNum )
					return;
			}

			{
				int	index = 0;
				
				{
					bool		bInsert = false;
				
					foreach (SDTChannelInfo sdtChnInfo in m_SDTChnInfoList)
					{
						if( sdtInfo.iRemokonChnNum < sdtChnInfo.iRemokonChnNum )
						{
							// Inserting and then breaking right away keeps the collection change
							// from disturbing the running enumeration.
							m_SDTChnInfoList.Insert( index, sdtInfo );
							bInsert = true;
							break;
						}
						index++;
					}

					if( !bInsert )
						m_SDTChnInfoList.Add( sdtInfo );
				}
			}
		}

		/// <summary>
		/// Converts a device guide event and files it under its channel. The event is dropped if
		/// its start time fails ConvArrToDateTime, or if its duration fails ConvArrToDuration
		/// without being all -1. An all -1 duration becomes 99 days, so the event keeps counting as
		/// on air long after it starts.
		/// </summary>
		private void UpdateEPGDataInfo( M_EPGEventInfo eei )
		{
            EPGDataInfo eventItem;

            eventItem = new EPGDataInfo();
			if( !ConvArrToDateTime( eei.startTime, out eventItem.dtStartTime ) ) { return; }
			if( eei.duration[0] == -1 && eei.duration[1] == -1 && eei.duration[2] == -1 )
				eventItem.tsDuration = new TimeSpan(99,0,0,0);
			else
			{
				if( !ConvArrToDuration( eei.duration, out eventItem.tsDuration ) ) { return; }
			}

			eventItem.iID = (ulong)eei.id;
			// The key packs the event id above a 16-bit service id. For example, id 5 with service
			// 1025 gives 5*65536+1025 = 327705, so the same event id on different services stays
			// distinct.
			eventItem.iID = (eventItem.iID << 16) + (ulong)eei.iServiceID;
			eventItem.strTitle = eei.name;
			eventItem.strDescription = eei.text;

			int			iChnIndex = 0;
			// TV events are matched to a channel by frequency channel, while RD events are matched
			// by service id.
			if( m_AppDBMgr.AppSet_Prop.iCurrPvwSource == (int)PVW_SOURCE.PVW_SOURCE_TV )
				iChnIndex = m_AppDBMgr.GetTVChnIndexByFreqChn( eei.iFreqChn );
			else
				iChnIndex = m_AppDBMgr.GetRDChnIndexByServiceID( eei.iServiceID );

			ArrayList		EPGDataList	= null;
			if( m_AppDBMgr.AppSet_Prop.iCurrPvwSource == (int)PVW_SOURCE.PVW_SOURCE_TV )
				EPGDataList = m_TVEPGDataList;
			else
				EPGDataList = m_RDEPGDataList;

			lock ( m_EPGDataListAccessLock )
			{
				//if a event is in arraylist before
				bool	bInserted = false;

				//If the channel has no any EPG info, create an EPG infor list to store this event,
				//and insert it to the tail of EPG events
				bool	bChnFound = false;
				foreach ( PerChannelEPGDataInfoList perChnEPGList in EPGDataList )
				{
					if( perChnEPGList.iChnIndex == iChnIndex )
					{
						bChnFound = true;
						break;
					}
				}

				// Makes sure a per-channel list exists, so the loop below always finds one for
				// iChnIndex.
				if( !bChnFound )
				{
				     PerChannelEPGDataInfoList	newEPGChnList = new PerChannelEPGDataInfoList();
						
					newEPGChnList.iChnIndex = iChnIndex;
					newEPGChnList.EPGDataInfoList = new ArrayList();
					EPGDataList.Add( newEPGChnList );
				}

				foreach ( PerChannelEPGDataInfoList eachEPGChn in EPGDataList )
				{
					if( eachEPGChn.iChnIndex == iChnIndex ) //尋著該頻道
					{
						//Check the if this event had been added to EPG event list before
						//Yes and return directly (no new event will be added into the EPG event)
						foreach ( EPGDataInfo item in eachEPGChn.EPGDataInfoList )
						{
							if( eventItem.iID == item.iID ) 
								return;
						}

						// Ended events are first collected by id and removed in a second pass,
						// because removing items from an ArrayList while enumerating it throws
						// InvalidOperationException. Pruning runs only when a new event arrives
						// for this channel.
						ArrayList		removeEvList;
						removeEvList = new ArrayList();
						foreach ( EPGDataInfo item in eachEPGChn.EPGDataInfoList )
						{
							DateTime    dtEnd;
							dtEnd = item.dtStartTime + item.tsDuration;
							if( dtEnd < DateTime.Now )
							{
									removeEvList.Add( item.iID );
							}
						}

                        //移除所有已播出的EPG events
						foreach ( ulong eiID in removeEvList )
						{
							foreach ( EPGDataInfo eiItem in eachEPGChn.EPGDataInfoList )
							{
								if( eiItem.iID == eiID )
								{
									eachEPGChn.EPGDataInfoList.Remove( eiItem );
									break;
								}
							}
						}

						// The list stays sorted by start time. A new event goes before the first
						// event that starts later, so events with equal start times keep their
						// arrival order.
						int		iIndex = 0;
						foreach ( EPGDataInfo item in eachEPGChn.EPGDataInfoList )
						{
							if( eventItem.dtStartTime < item.dtStartTime )
							{
								eachEPGChn.EPGDataInfoList.Insert( iIndex, eventItem );
								bInserted = true;
								break;
							}
							iIndex++;
						}
						if( !bInserted )
							eachEPGChn.EPGDataInfoList.Add( eventItem );
					}
				}
			}
		}

        //PAT or PMT update immediate, so can't restore EPG data
        //因為PMT中的ES ID一發現新的EPG event會立刻更新，
        //但這些PMT ES IDS EPG event id 有時就是會找不到
        //故先刪除EPG list
		public void PurgeSIInfo()
		{
			// Only the active source's list is cleared, under the guide data lock; the other
			// source keeps its events.
			lock ( m_EPGDataListAccessLock )
			{
				if( m_AppDBMgr.AppSet_Prop.iCurrPvwSource == (int)PVW_SOURCE.PVW_SOURCE_TV )
					m_TVEPGDataList.Clear();
				else
					m_RDEPGDataList.Clear();
			}

			m_EagleDTV.ForceUpdateEIT();
		}

		/// <summary>
		/// Removes the on-air cells from the TV list panel and disposes them with the two fonts
		/// they share, then forgets them, under the guide data lock.
		/// </summary>
		private void ClearCurrentEPGList()
		{
			lock ( m_EPGDataListAccessLock )
			{
				foreach ( DataDisplayCell.DataDisplayCell dataCell in m_CurrEPGCellList )
				{
					DataPanel_Inst.TVListAreaPanelCtrl.Controls.Remove( dataCell );
					dataCell.DisposeWithFonts();
				}

				m_CurrEPGCellList.Clear();
			}
		}

		/// <summary>
		/// Cells are rebuilt only while all panels are open and the data panel shows the TV view.
		/// </summary>
		private bool NeedToUpdateCurrentEPGList()
		{
			if( AppDmsState == APP_DIMENSION_STATE.APP_DMS_ALL_OPEN && DataPanel_Inst.CurrViewMode == DataPanel.ViewMode.ViewMode_TV )
				return true;
			else
				return false;
		}

		/// <summary>
		/// Rebuilds the TV list panel with one cell per event on air now, where start &lt;= now
		/// &lt;= end. Events from channel index -1 are skipped. The cells are ordered by Remokon
		/// channel and stacked one pixel apart.
		/// </summary>
		private void UpdateCurrentEPGList()
		{
			int						nIndex = 0;
			int						cellHeight = 50;
			// These labels are never shown. They only measure the preferred text size, which sets
			// each cell's height.
			Label					ts_header = new Label();
			Label					ts_body = new Label();
			ArrayList				currChnEPGList = new ArrayList();
			DataDisplayCell.DataDisplayCell	lastDispCell = null;

			ts_header.Font = new Font( App_Font_Name, App_Font_Size, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, 0 );
			ts_header.AutoEllipsis = true;
			ts_header.AutoSize = true;
			ts_body.Font = new Font( App_Font_Name, App_Font_Size, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0 );
			ts_body.AutoEllipsis = false;
			ts_body.AutoSize = false;

			lock ( m_EPGDataListAccessLock )
			{
				ArrayList			EPGDataList = null;

				if( m_AppDBMgr.AppSet_Prop.iCurrPvwSource == (int)PVW_SOURCE.PVW_SOURCE_TV )
					EPGDataList = m_TVEPGDataList;
				else
					EPGDataList = m_RDEPGDataList;

				foreach ( PerChannelEPGDataInfoList eachChnEPGList in EPGDataList ) //Loop each infor record(Channel)
				{
				    if( eachChnEPGList.iChnIndex != -1 )
				    {
                		foreach ( EPGDataInfo eachEPG in eachChnEPGList.EPGDataInfoList )
						{
							DateTime	dtEventEnd = eachEPG.dtStartTime + eachEPG.tsDuration;
							if( DateTime.Now >= eachEPG.dtStartTime && DateTime.Now <= dtEventEnd )
							{
								CurrentEPGInfo	currEPGInfo = new CurrentEPGInfo();
								CHN_INFO		chnInfo = null;

								if( m_AppDBMgr.AppSet_Prop.iCurrPvwSource == (int)PVW_SOURCE.PVW_SOURCE_TV )
									chnInfo = m_AppDBMgr.GetTVChnInfoByChnIndex( eachChnEPGList.iChnIndex );
								else
									chnInfo =  m_AppDBMgr.GetRDChnInfoByChnIndex( eachChnEPGList.iChnIndex );

								currEPGInfo.ChnInfo = chnInfo;
								currEPGInfo.EPGInfo = eachEPG;

								if( currChnEPGList.Count == 0 )
									currChnEPGList.Add( currEPGInfo );
								else
								{
									int	index = 0;
							
									bool	bInsert = false;

									foreach (CurrentEPGInfo item in currChnEPGList)
									{
										// The <= test puts the new entry before existing entries
										// with the same channel number. Two on-air events on
										// channel 4 therefore show the later-found one first.
										if( currEPGInfo.ChnInfo.iRemokonChn <= item.ChnInfo.iRemokonChn )
										{
											currChnEPGList.Insert( index, currEPGInfo );
											bInsert = true;
											break;
										}
										index++;
									}

									if( !bInsert )
										currChnEPGList.Add( currEPGInfo );
								}
							}
						}
					}
				}
				
				// This runs inside the same lock that ClearCurrentEPGList takes, which does not
				// block, because Monitor locks are reentrant on the same thread.
				ClearCurrentEPGList();
				foreach (CurrentEPGInfo item in currChnEPGList)
				{
					DataDisplayCell.DataDisplayCell		dtlCell = new DataDisplayCell.DataDisplayCell();
					StringBuilder	sbHeader = new StringBuilder();
					StringBuilder	sbBody = new StringBuilder();
					DateTime		dtEventEnd;

					dtlCell.CellTextFont_Header = ts_header.Font;
					dtlCell.CellTextFont_Body = ts_body.Font;

					sbHeader.AppendFormat( "Ch{0} {1}\n", item.ChnInfo.iRemokonChn, item.ChnInfo.szChnName );

					dtEventEnd = item.EPGInfo.dtStartTime + item.EPGInfo.tsDuration;
					// The body reads as month, day, start and end times with zero-padded hours and
					// minutes, then the whole duration in minutes. For example, 10:30 start with
					// 45 minutes gives 10:30～11:15 (45).
					sbBody.AppendFormat( "{0}月 {1}日 {2:00}:{3:00}～{4:00}:{5:00} ({6}分)", item.EPGInfo.dtStartTime.Month,
						item.EPGInfo.dtStartTime.Day, item.EPGInfo.dtStartTime.Hour, item.EPGInfo.dtStartTime.Minute,
						dtEventEnd.Hour, dtEventEnd.Minute, (int)(item.EPGInfo.tsDuration.TotalMinutes) );

					dtlCell.iCellID = item.EPGInfo.iID;
					dtlCell.CellText_Header = item.EPGInfo.strTitle;
					dtlCell.CellText_Body = sbHeader.ToString() + sbBody.ToString();

					ts_header.Text = dtlCell.CellText_Header;
					ts_body.Text = dtlCell.CellText_Body;

					if( lastDispCell == null )
						dtlCell.Location = new Point( 0, 0 );
					else
						dtlCell.Location = new Point( 0, lastDispCell.Bottom + 1 );

					// Integer division estimates how many panel widths the body text spans. A
					// 900-pixel body in a 400-pixel panel gives 2, so the body height counts
					// twice. A body narrower than the panel gives 0, which is raised to 1.
					int		lastRowOverflow = ts_body.PreferredWidth / DataPanel_Inst.TVListAreaPanelCtrl.Size.Width;

					if( lastRowOverflow == 0 )	lastRowOverflow = 1;
					
					cellHeight = 30 + ts_header.PreferredHeight + ts_body.PreferredHeight * lastRowOverflow;
					dtlCell.Size = new Size( DataPanel_Inst.TVListAreaPanelCtrl.Size.Width, cellHeight );
					dtlCell.TabIndex = nIndex;

					dtlCell.CellData = item;
					dtlCell.SetGradientColor( true, Color.FromArgb(255, 222, 222, 222), Color.FromArgb(255, 169, 167, 167), LinearGradientMode.Vertical );
					dtlCell.SetGradientColor( false, Color.FromArgb(255, 237, 231, 213), Color.FromArgb(255, 214, 209, 196), LinearGradientMode.Vertical );
					dtlCell.SetDoubleClickedCellEvent( new DataDisplayCell.DoubleClickedCell_delegate(CurrTVInfoDoubleClicked_Event) );
					dtlCell.ContextMenuType = DataDisplayCell.ContextMenuType.EPG_MENU;

					lastDispCell = dtlCell;
					
					DataPanel_Inst.TVListAreaPanelCtrl.Controls.Add( dtlCell );
					m_CurrEPGCellList.Add( dtlCell );
					nIndex++;
				}
			}
		}
		
		/// <summary>
		/// Passing true starts a channel scan and passing false finishes it; the finish branch is
		/// called from ScanForUpdateCurrentEPGList once the index passes the last channel. While
		/// scanning, subtitles, the EPG, the reload button and the tab and control buttons are
		/// disabled, and volume is set to -10000.
		/// </summary>
		private void StartScanForUpdateCurrentEPGList( bool bStart )
		{
			if( bStart )
			{
				ClearCurrentEPGList();
				
				DataPanel_Inst.ShowWaitMessage = true;
				
				m_bCurrScanningCurrEPG = true;
				UpdateControlBtnPanelBtnState( false );
				DisableTabBtnDuringScan( true );
				m_EagleDTV.EnableSubTitle( false );
				m_EagleDTV.ClearSubTitle();
				ShowEPG( false );
				m_EagleDTV.SetVolume( -10000 );
				// The channel tuned before the scan is saved here, so the finish branch can tune
				// back to it.
				if( m_AppDBMgr.AppSet_Prop.iCurrPvwSource == (int)PVW_SOURCE.PVW_SOURCE_TV )
					m_iPriorToScanTuneChnIndex = m_AppDBMgr.AppSet_Prop.iLastTuneTVChnIndex;
				else
					m_iPriorToScanTuneChnIndex = m_AppDBMgr.AppSet_Prop.iLastTuneRDChnIndex;
				
				m_iCurrScanTuneChnIndex	= 0;

				DataPanel_Inst.WaitProgressLevel = 0;
				Timer_ScanCurrentEPG.Enabled = true;
				Timer_ScanCurrentEPG.Start();
				DataPanel_Inst.Button_Reload.BtnCtrl.Enabled = false;
				// The first channel is tuned at once with the first-channel flag. Each later
				// channel is tuned by one Timer_ScanCurrentEPG tick.
				ScanForUpdateCurrentEPGList( true );
			}
			else
			{
				Timer_ScanCurrentEPG.Enabled = false;
				Timer_ScanCurrentEPG.Stop();
				// Maps the stored volume to the device level as (1 - log10(v)) * -10000. A volume
				// of 10 gives 0, and a volume of 1 gives -10000, the value used during the scan.
				m_EagleDTV.SetVolume( (int)((1 - Math.Log10(m_AppDBMgr.AppSet_Prop.iCurrVolume))*-10000.0) );
				m_bCurrScanningCurrEPG = false;
				UpdateControlBtnPanelBtnState( true );
				SetVolMute( m_AppDBMgr.AppSet_Prop.bMute );
				DisableDataPanel( false );
				DisableTabBtnDuringScan( false );
				DataPanel_Inst.ShowWaitMessage = false;
				ForceUpdateSDT();
				// The on-air list is rebuilt after ForceUpdateSDT and before retuning, from the
				// guide data collected during the scan.
				UpdateCurrentEPGList();
				DataPanel_Inst.Button_Reload.BtnCtrl.Enabled = true;
				if( m_AppDBMgr.AppSet_Prop.iCurrPvwSource == (int)PVW_SOURCE.PVW_SOURCE_TV )
					m_AppDBMgr.AppSet_Prop.iLastTuneTVChnIndex = m_iPriorToScanTuneChnIndex;
				m_EagleDTV.EnableSubTitle( true );
				if( m_AppDBMgr.AppSet_Prop.iCurrPvwSource == (int)PVW_SOURCE.PVW_SOURCE_TV )
					TuneTVChannelByIndex( m_iPriorToScanTuneChnIndex, false );
				else
					TuneRDChannelByIndex( m_iPriorToScanTuneChnIndex, false );
			}
		}

		/// <summary>
		/// Handles one scan step. It skips every channel that already has an on-air event, then
		/// tunes the next one and advances m_iCurrScanTuneChnIndex. When no channel is left, it
		/// ends the scan instead of tuning.
		/// </summary>
		private void ScanForUpdateCurrentEPGList( bool bFirstChn )
		{
			if( m_AppDBMgr.AppSet_Prop.iCurrPvwSource == (int)PVW_SOURCE.PVW_SOURCE_TV )
			{
				if( m_iCurrScanTuneChnIndex >= m_AppDBMgr.NumTVChannel_Prop )
				{
					StartScanForUpdateCurrentEPGList( false );
					return;
				}

				CHN_INFO	item = m_AppDBMgr.GetTVChnInfoByChnIndex( m_iCurrScanTuneChnIndex );

				do
				{
					if( ThisChnHasLatestEPGData( m_iCurrScanTuneChnIndex ) )
					{
						m_iCurrScanTuneChnIndex++;
						// Progress is a whole-number percent of channels passed. For example, 3 of
						// 12 channels gives 25.
						DataPanel_Inst.WaitProgressLevel = (int)((float)m_iCurrScanTuneChnIndex / (float)m_AppDBMgr.NumTVChannel_Prop * 100.0);
					}
					else
						break;
				}
				while( m_iCurrScanTuneChnIndex < m_AppDBMgr.NumTVChannel_Prop );

				if( m_iCurrScanTuneChnIndex >= m_AppDBMgr.NumTVChannel_Prop )
				{
					StartScanForUpdateCurrentEPGList( false );
					return;
				}

				item = m_AppDBMgr.GetTVChnInfoByChnIndex( m_iCurrScanTuneChnIndex );
				// The first flag is 1 only for the first tune of a scan and 0 for every tick after
				// it.
				ScanTVChannel( bFirstChn ? 1 : 0, item.iFreqChn );
			}
			else
			{
				if( m_iCurrScanTuneChnIndex >= m_AppDBMgr.NumRDChannel_Prop )
				{
					StartScanForUpdateCurrentEPGList( false );
					return;
				}

				CHN_INFO	item = m_AppDBMgr.GetRDChnInfoByChnIndex( m_iCurrScanTuneChnIndex );

				do
				{
					if( ThisChnHasLatestEPGData( m_iCurrScanTuneChnIndex ) )
					{
						m_iCurrScanTuneChnIndex++;
						DataPanel_Inst.WaitProgressLevel = (int)((float)m_iCurrScanTuneChnIndex / (float)m_AppDBMgr.NumRDChannel_Prop * 100.0);
					}
					else
						break;
				}
				while( m_iCurrScanTuneChnIndex < m_AppDBMgr.NumRDChannel_Prop );

				if( m_iCurrScanTuneChnIndex >= m_AppDBMgr.NumRDChannel_Prop )
				{
					StartScanForUpdateCurrentEPGList( false );
					return;
				}

				item = m_AppDBMgr.GetRDChnInfoByChnIndex( m_iCurrScanTuneChnIndex );
				ScanRDChannel( bFirstChn ? 1 : 0, item.iFreqChn, item.iSubChn );
			}
			
			// The index moves past the channel just tuned, so the next tick starts from the
			// channel after it.
			m_iCurrScanTuneChnIndex++;

			if( m_AppDBMgr.AppSet_Prop.iCurrPvwSource == (int)PVW_SOURCE.PVW_SOURCE_TV )
				DataPanel_Inst.WaitProgressLevel = (int)((float)m_iCurrScanTuneChnIndex / (float)m_AppDBMgr.NumTVChannel_Prop * 100.0);
			else
				DataPanel_Inst.WaitProgressLevel = (int)((float)m_iCurrScanTuneChnIndex / (float)m_AppDBMgr.NumRDChannel_Prop * 100.0);
		}

		/// <summary>
		/// Returns true when the active source's guide list holds, for this channel index, an event
		/// whose start &lt;= now &lt;= end. It returns false when the channel has no list or only
		/// past and future events. The lists are read under the guide data lock.
		/// </summary>
		private bool ThisChnHasLatestEPGData( int iChnIndex )
		{
			bool	bLatestEPGHit = false;
			ArrayList EPGDataList = null;

			if( m_AppDBMgr.AppSet_Prop.iCurrPvwSource == (int)PVW_SOURCE.PVW_SOURCE_TV )
				EPGDataList = m_TVEPGDataList;
			else
				EPGDataList = m_RDEPGDataList;

			lock ( m_EPGDataListAccessLock )
			{
				foreach ( PerChannelEPGDataInfoList perChnEPGList in EPGDataList )
				{
					if( perChnEPGList.iChnIndex == iChnIndex )
					{
						foreach( EPGDataInfo eachEPG in perChnEPGList.EPGDataInfoList )
						{
							DateTime	dtEventEnd = eachEPG.dtStartTime + eachEPG.tsDuration;
							if( DateTime.Now >= eachEPG.dtStartTime && DateTime.Now <= dtEventEnd )
							{
								bLatestEPGHit = true;
								break;
							}
						}
					}

					if( bLatestEPGHit )
						break;
				}
			}

			return bLatestEPGHit;
		}

		private void Timer_ScanCurrentEPG_Tick(object sender, System.EventArgs e)
		{
			ScanForUpdateCurrentEPGList( false );
		}

		private void UpdateRecordedFilePanel( int iType )
		{
			// The tuner reports folder changes from its own thread; the list is rebuilt on the window's.
			BeginInvoke( new MethodInvoker( ReloadRecordedFileInfo ) );
		}

		/// <summary>
		/// The record list is emptied first. If the record path is missing, the user gets a warning
		/// and the list stays empty.
		/// </summary>
		private void ReloadRecordedFileInfo()
		{
			m_RecInfoMgr.ClearRecordInfoList();

			if( System.IO.Directory.Exists( m_AppDBMgr.AppSet_Prop.szRecordPath ) )
			{
				m_RecInfoMgr.Load();
				RefreshRecordedFilePanel();
			}
			else
				System.Windows.Forms.MessageBox.Show( Text_Err_InvalidRecPath, Text_Error, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning );
		}

		private void ClearRecordCellList()
		{
			lock ( m_RecordInfoAccessLock )
			{
				foreach ( DataDisplayCell.DataDisplayCell dataCell in m_RecordInfoCellList )
				{
					DataPanel_Inst.RecordListAreaPanelCtrl.Controls.Remove( dataCell );
					dataCell.DisposeWithFonts();
				}

				m_RecordInfoCellList.Clear();
			}
		}

		/// <summary>
		/// Builds one cell per recording in the record list panel, only when all panels are open
		/// and the record view is shown. It does nothing when the cell count already equals the
		/// recording count, so a change that keeps the count the same is not redrawn.
		/// </summary>
		private void RefreshRecordedFilePanel()
		{
			if( AppDmsState != APP_DIMENSION_STATE.APP_DMS_ALL_OPEN || DataPanel_Inst.CurrViewMode != DataPanel.ViewMode.ViewMode_Record )
				return;

			if( m_RecInfoMgr.RecordInfoList.Length == m_RecordInfoCellList.Count )
				return;

			int						nIndex = 0;
			int						cellHeight = 50;
			Label					ts_header = new Label();
			Label					ts_body = new Label();

			ts_header.Font = new Font( App_Font_Name, App_Font_Size, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, 0 );
			ts_header.AutoEllipsis = true;
			ts_header.AutoSize = true;
			ts_body.Font = new Font( App_Font_Name, App_Font_Size, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0 );
			ts_body.AutoEllipsis = false;
			ts_body.AutoSize = false;

			ClearRecordCellList();

			DataDisplayCell.DataDisplayCell	lastDispCell = null;

			lock ( m_RecordInfoAccessLock )
			{
				INDV_RECORD_INFO[]	recInfoList;

				recInfoList = m_RecInfoMgr.RecordInfoList;

				foreach ( INDV_RECORD_INFO item in recInfoList )
				{
					DataDisplayCell.DataDisplayCell		dtlCell = new DataDisplayCell.DataDisplayCell();
					StringBuilder	sbHeader = new StringBuilder();
					StringBuilder	sbBody = new StringBuilder();
					DateTime		dtRecStart;
					TimeSpan		tsRecDur;
					DateTime		dtRecEnd;

					dtlCell.CellTextFont_Header = ts_header.Font;
					dtlCell.CellTextFont_Body = ts_body.Font;

					sbHeader.AppendFormat( "Ch{0} {1}\n", item.riRecChnInfo.iRemokonChn, item.riRecChnInfo.szChnName );

					// The start array is read in the order year, month, day, hour, minute, second.
					// The stored duration in seconds gives the end time.
					dtRecStart = new DateTime( item.iStartDateTime[0], item.iStartDateTime[1], item.iStartDateTime[2],
												item.iStartDateTime[3], item.iStartDateTime[4], item.iStartDateTime[5] );
					tsRecDur = TimeSpan.FromSeconds( item.lRecDurSec );
					dtRecEnd = dtRecStart + tsRecDur;

					sbBody.AppendFormat( "{0}月 {1}日 {2:00}:{3:00}～{4:00}:{5:00} ({6}分)", dtRecStart.Month,
						dtRecStart.Day, dtRecStart.Hour, dtRecStart.Minute,
						dtRecEnd.Hour, dtRecEnd.Minute, (int)(tsRecDur.TotalMinutes) );

					dtlCell.CellText_Header = item.szPrgmTitle;
					dtlCell.CellText_Body = sbHeader.ToString() + sbBody.ToString();

					ts_header.Text = dtlCell.CellText_Header;
					ts_body.Text = dtlCell.CellText_Body;

					if( lastDispCell == null )
						dtlCell.Location = new Point( 0, 0 );
					else
						dtlCell.Location = new Point( 0, lastDispCell.Bottom + 1 );

					int		lastRowOverflow = ts_body.PreferredWidth / DataPanel_Inst.RecordListAreaPanelCtrl.Size.Width;
					if( lastRowOverflow == 0 )	lastRowOverflow = 1;
					
					cellHeight = 30 + ts_header.PreferredHeight + ts_body.PreferredHeight * lastRowOverflow;
					dtlCell.Size = new Size( DataPanel_Inst.RecordListAreaPanelCtrl.Size.Width, cellHeight );
					dtlCell.TabIndex = nIndex;

					dtlCell.CellData = item;
					// A channel above 90 gets a different top gradient color, and SetIconType(1)
					// instead of 0.
					dtlCell.SetGradientColor( true,
												item.riRecChnInfo.iRemokonChn > 90 ? 
												Color.FromArgb(255, 215, 239, 241) : Color.FromArgb(255, 222, 222, 222),
												item.riRecChnInfo.iRemokonChn > 90 ? 
												Color.FromArgb(255, 169, 167, 167) : Color.FromArgb(255, 169, 167, 167),
												LinearGradientMode.Vertical );

					dtlCell.SetGradientColor( false, Color.FromArgb(255, 237, 231, 213), Color.FromArgb(255, 214, 209, 196), LinearGradientMode.Vertical );
					dtlCell.SetIconType( item.riRecChnInfo.iRemokonChn > 90 ? 1 : 0 );
					dtlCell.SetDoubleClickedCellEvent( new DataDisplayCell.DoubleClickedCell_delegate(RecordInfoDoubleClicked_Event) );
					dtlCell.SetSelectedCellEvent( new DataDisplayCell.SelectedCell_delegate(RecordInfoSelected_Event) );
					dtlCell.ContextMenuType = DataDisplayCell.ContextMenuType.RECORD_MENU;

					lastDispCell = dtlCell;
					
					DataPanel_Inst.RecordListAreaPanelCtrl.Controls.Add( dtlCell );
					m_RecordInfoCellList.Add( dtlCell );
					nIndex++;
				}
			}
		}

		/// <summary>
		/// Reads the array as second, minute, hour, day, month, year and range-checks each part,
		/// with the year limited to 2006 through 2050. On a range error it returns false with a
		/// fixed placeholder time.
		/// </summary>
		private bool ConvArrToDateTime( short[] iTimeArr, out DateTime item )
		{
			int		iSec = iTimeArr[0], iMin = iTimeArr[1], iHour = iTimeArr[2], iDate = iTimeArr[3];
			int		iMonth = iTimeArr[4], iYear = iTimeArr[5];

			bool	bItemErr = false;

			if( iSec < 0 || iSec > 59 )	bItemErr = true;
			else if( iMin < 0 || iMin > 59 )	bItemErr = true;
			else if( iHour < 0 || iHour > 23 )	bItemErr = true;
			else if( iDate < 1 || iDate > 32 )	bItemErr = true;
			else if( iMonth < 1 || iMonth > 12 ) bItemErr = true;
			else if( iYear < 2006 || iYear > 2050 ) bItemErr = true;
			
			if( bItemErr )
			{
				item = new DateTime( 2000, 1, 1, 12, 0, 0 );
				return false;
			}

			bool	bDayItemErr = false;
			
			switch( iMonth )
			{
			case 1:
			case 3:
			case 5:
			case 7:
			case 8:
			case 10:
			case 12:
				if( iDate > 31 )
					bDayItemErr = true;
				break;
			case 4:
			case 6:
			case 9:
			case 11:
				if( iDate > 30 )
					bDayItemErr = true;
				break;
			case 2:
				if( DateTime.IsLeapYear( iYear ) )
				{
					if( iDate > 29 )
						bDayItemErr = true;
				}
				else
				{
					if( iDate > 28 )
						bDayItemErr = true;
				}
				break;
			}

			// A day past the month's end rolls to the first of the next month. For example, 30
			// February 2023 becomes 1 March 2023, and 32 December becomes 1 January of the next
			// year.
			if( bDayItemErr )
			{
				iDate = 1;
				iMonth++;
				if( iMonth > 12 )
				{
					iMonth = 1;
					iYear++;
				}
			}
			
			item = new DateTime( iYear, iMonth, iDate, iHour, iMin, iSec );
			return true;
		}

		/// <summary>
		/// Reads the array as seconds, minutes, hours and rejects any negative part. Overflow is
		/// carried upward and written back into the caller's array. For example, 130 seconds
		/// becomes 10 seconds plus 2 minutes. The carry only happens above 60, so exactly 60 is
		/// passed to TimeSpan unchanged.
		/// </summary>
		private bool ConvArrToDuration( short[] iDurArr, out TimeSpan item )
		{
			if( iDurArr[0] < 0 || iDurArr[1] < 0 || iDurArr[2] < 0 )
			{
				item = new TimeSpan( 0, 0, 0 );
				return false;
			}

			if( iDurArr[0] > 60 )
			{
				iDurArr[1] += (short)(iDurArr[0] / 60);
				iDurArr[0] = (short)(iDurArr[0] % 60);
			}

			if( iDurArr[1] > 60 )
			{
				iDurArr[2] += (short)(iDurArr[1] / 60);
				iDurArr[1] = (short)(iDurArr[1] % 60);
			}

			item = new TimeSpan( iDurArr[2], iDurArr[1], iDurArr[0] );
			return true;
		}

		/// <summary>
		/// Maps each title bar command to its action. SIZEDOWN calls SizeUpScreen(false) and
		/// SIZEUP calls SizeUpScreen(true), and unknown commands are ignored.
		/// </summary>
		private void TitleBtnClicked_Event( int iCmdID )
		{
			switch( iCmdID )
			{
			case (int)RETURN_CMDS.RET_CMD_FRM_HELP:
				ProcessHelp();
				break;
			case (int)RETURN_CMDS.RET_CMD_SCRN_SIZEDOWN:
				SizeUpScreen( false );
				break;
			case (int)RETURN_CMDS.RET_CMD_SCRN_SIZEUP:
				SizeUpScreen( true );
				break;
			case (int)RETURN_CMDS.RET_CMD_APP_MINIMIZE:
				WindowState = FormWindowState.Minimized;
				break;
			case (int)RETURN_CMDS.RET_CMD_APP_OPEN_SCHEDULE:
				ActivateScheduleMode(true);
				break;
			default:
				break;
			}
		}

		private void StatusBtnClicked_Event( int iCmdID )
		{
			switch( iCmdID )
			{
			case (int)RETURN_CMDS.RET_CMD_CHN_CHANGE_NEXT:
				break;
			case (int)RETURN_CMDS.RET_CMD_CHN_CHANGE_PREV:
				break;
			default:
				break;
			}
		}
	}
}
