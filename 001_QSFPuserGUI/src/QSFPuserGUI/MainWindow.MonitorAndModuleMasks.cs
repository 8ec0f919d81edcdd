/*
 * Runs an endless polling loop that mirrors a QSFP module's status in the window, and writes the
 * module's interrupt-mask bits when the user clicks mask controls. Monitor naps in 50 ms steps
 * while a sleep is requested or the host is disconnected. Otherwise each pass does these steps in
 * turn: refresh module presence, service software or hardware interrupts, show the rate-select
 * mode, and decode the latched flag bytes into LEDs. It then converts live power, bias,
 * temperature and supply readings into text boxes and decodes two control registers. The loop
 * rechecks requestSleep, threadIsSleep and isPauseMonitor between stages, so another thread can
 * cut a pass short. The mask handlers and set_clear_all_alarms wrap their register writes in
 * PauseMonitor and ResumeMonitor, and their bit positions mirror the flag bits the loop reads, so
 * a lane's mask and its LED sit at the same bit.
 */
using System;
using System.Linq;
using WrapperQSFPPassiveHost;
using Microsoft.Win32;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Security.Cryptography;
using System.Windows.Media.Animation;


namespace QSFPuserGUI
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>

    public partial class MainWindow : Window
    {

         /// <summary>
         /// Never returns: the while(true) loop has no break or return, so whatever thread calls it
         /// is given to it for good. Each pass either naps 50 ms or runs one refresh, and the sleep
         /// and pause flags are read again before each stage so a request made midway restarts the
         /// loop from the top.
         /// </summary>
         public void  Monitor()
        {
            if (autolog)
            {
                // The log is flushed at once because the loop below never ends, so no later point
                // in this method would flush the entry.
                sw.WriteLine("Monitor()");
                sw.Flush();
            }
            
            // Holds whichever control register ReadSquelch returned last; it is reused for
            // register 194 and then register 195.
            int x2;
            // Passed by ref to ReadAddresses below; the decoding reads indices 0 through 11, so it
            // relies on that call handing back a larger array than this one-element placeholder.
            byte[] data = new byte[1];


            while (true)
            {
                // A sleep request or a lost connection parks the thread here, and threadIsSleep is
                // set to show the loop has reached this idle branch. Polling goes on every 50 ms,
                // and refreshing resumes as soon as both conditions clear.
                if ( requestSleep  || (!msaManager.IsConnected()))
                {
                    
                    threadIsSleep = true;
                    Thread.Sleep(50);
                }
                else
                {

                    //enable on GUI module presents call 
                    if (!msaManager.IsModulePresent())
                    {
                        // No module: show the not-found and warning indicators and clear the found
                        // and OK ones; each pair is always set to opposite values.
                        ChangeStatus(ref i_ModuleFound, false);
                        ChangeStatusWarning(ref i_ModuleNotFound, true);
                        ChangeStatus(ref i_OK, false);
                        ChangeStatusWarning(ref i_Warning, true);

                    }
                    else
                    {
                        // Module present: the same four indicators with every value flipped.
                        ChangeStatus(ref i_ModuleFound, true);
                        ChangeStatusWarning(ref i_ModuleNotFound, false);
                        ChangeStatus(ref i_OK, true);
                        ChangeStatusWarning(ref i_Warning, false);                     

                    }



                    // Rechecked after the presence update so a sleep request made meanwhile stops
                    // the pass before any interrupt servicing or register reads.
                    if (requestSleep) continue;

                    //SW interrupt detetected (and still present)
                    if (SWInterrupt == true)
                    {
                        // When SWInterrupt reports true the rest of the pass is skipped and the
                        // loop starts over, so while it keeps returning true the LEDs and readings
                        // below are not refreshed.
                        if (msaManager.SWInterrupt()) continue;
                    }
                    // HW interupt (if requested by user for background or periodic instead of swinterrupt) 
                    if (requestSleep) continue;
                    if (HWInterrupt == true)
                    {
                        // Same rule for the hardware interrupt: a true result restarts the loop
                        // before any flag or measurement read.
                        if (msaManager.HWInterrupt()) continue;

                    }

                    // isPauseMonitor is first checked here, so presence and interrupt handling
                    // still run while a mask write has the monitor paused; everything from rate
                    // select onward waits.
                    if (requestSleep || isPauseMonitor) continue;

                    // Rate Select & application from bit added on 2016310
                    if (msaManager.NoRateSelected())
                    {
                        // No rate select: all three rate group boxes and both rate indicators are
                        // turned off.
                        GroupBoxStatus(gb_RateSelect, false);
                        GroupBoxStatus(gb_ByRateRange, false);
                        GroupBoxStatus(gb_ByApplicationTable, false);

                       // trig rate and app
                        ChangeStatus(ref i_RateSelect, false);
                        ChangeStatus(ref i_RatebyApplication, false);
                    }
                    else if (msaManager.ExtendedRateSelected())
                    {
                        // Extended rate select enables the rate-range box but not the
                        // application-table box, and lights only i_RateSelect.
                        GroupBoxStatus(gb_RateSelect, true);
                        GroupBoxStatus(gb_ByRateRange, true);
                        GroupBoxStatus(gb_ByApplicationTable, false);

                        // trig rate and app
                        ChangeStatus(ref i_RateSelect, true);
                        ChangeStatus(ref i_RatebyApplication, false);
                    }
                    else if (msaManager.RateByApplicationSelected()) //default
                    {
                        // Rate by application enables the application-table box instead. If none
                        // of the three checks is true, the boxes and indicators keep whatever
                        // state the previous pass left.
                        GroupBoxStatus(gb_RateSelect, true);
                        GroupBoxStatus(gb_ByRateRange, false);
                        GroupBoxStatus(gb_ByApplicationTable, true);


                        // trig rate and app
                        ChangeStatus(ref i_RateSelect, false);
                        ChangeStatus(ref i_RatebyApplication, true);

                    }

                    // Checked again so a sleep request made while the rate section ran skips the
                    // flag read.
                    if (requestSleep) continue;

                    //monitorRefresh

                    msaManager.ReadAddresses(3, 0, ref data);
                    //lower memory
                    //Status
                    
                    ChangeStatusWarning(ref l_Tx4LOSLED, msaManager.IsBitSet(data[0], app_code.BITS.BIT7));
                    // data[0] holds transmit loss-of-signal in bits 7 to 4 (lane 4 down to lane 1)
                    // and receive loss-of-signal in bits 3 to 0, same lane order; for example 0x21
                    // lights Tx2 LOS (bit 5) and Rx1 LOS (bit 0).
                    ChangeStatusWarning(ref l_Tx3LOSLED, msaManager.IsBitSet(data[0], app_code.BITS.BIT6));
                    ChangeStatusWarning(ref l_Tx2LOSLED, msaManager.IsBitSet(data[0], app_code.BITS.BIT5));
                    ChangeStatusWarning(ref l_Tx1LOSLED, msaManager.IsBitSet(data[0], app_code.BITS.BIT4));

                    ChangeStatusWarning(ref l_Rx4LOSLED, msaManager.IsBitSet(data[0], app_code.BITS.BIT3));
                    ChangeStatusWarning(ref l_Rx3LOSLED, msaManager.IsBitSet(data[0], app_code.BITS.BIT2));
                    ChangeStatusWarning(ref l_Rx2LOSLED, msaManager.IsBitSet(data[0], app_code.BITS.BIT1));
                    ChangeStatusWarning(ref l_Rx1LOSLED, msaManager.IsBitSet(data[0], app_code.BITS.BIT0));

                    // data[1] uses only its low nibble: bit 3 is the lane 4 transmit fault, down
                    // to bit 0 for lane 1.
                    ChangeStatusWarning(ref l_Tx4FaultLED, msaManager.IsBitSet(data[1], app_code.BITS.BIT3));
                    ChangeStatusWarning(ref l_Tx3FaultLED, msaManager.IsBitSet(data[1], app_code.BITS.BIT2));
                    ChangeStatusWarning(ref l_Tx2FaultLED, msaManager.IsBitSet(data[1], app_code.BITS.BIT1));
                    ChangeStatusWarning(ref l_Tx1FaultLED, msaManager.IsBitSet(data[1], app_code.BITS.BIT0));

                    // data[3] carries module temperature flags in its high nibble, from bit 7 to
                    // bit 4: high alarm, low alarm, high warning, low warning. data[4] below
                    // repeats that order for supply voltage.
                    ChangeStatusWarning(ref l_MODTempHighAlarm, msaManager.IsBitSet(data[3], app_code.BITS.BIT7));
                    ChangeStatusWarning(ref l_MODTempLowhAlarm, msaManager.IsBitSet(data[3], app_code.BITS.BIT6));
                    ChangeStatusWarning(ref l_MODTempHighWarning, msaManager.IsBitSet(data[3], app_code.BITS.BIT5));
                    ChangeStatusWarning(ref l_MODTempLowWarning, msaManager.IsBitSet(data[3], app_code.BITS.BIT4));

                    ChangeStatusWarning(ref l_MODVccHighAlarm, msaManager.IsBitSet(data[4], app_code.BITS.BIT7));
                    ChangeStatusWarning(ref l_MODVccLowAlarm, msaManager.IsBitSet(data[4], app_code.BITS.BIT6));
                    ChangeStatusWarning(ref l_MODVccHighWarning, msaManager.IsBitSet(data[4], app_code.BITS.BIT5));
                    ChangeStatusWarning(ref l_MODVccLowWarning, msaManager.IsBitSet(data[4], app_code.BITS.BIT4));

                    // From data[6] on, each byte packs two lanes: the high nibble belongs to the
                    // odd lane and the low nibble to the next one, each nibble in the same
                    // high-alarm, low-alarm, high-warning, low-warning order. data[6] covers Rx1
                    // and Rx2, and data[7] covers Rx3 and Rx4.
                    ChangeStatusWarning(ref l_Rx1PowerHighAlarm, msaManager.IsBitSet(data[6], app_code.BITS.BIT7));
                    ChangeStatusWarning(ref l_Rx1PowerLowAlarm, msaManager.IsBitSet(data[6], app_code.BITS.BIT6));
                    ChangeStatusWarning(ref l_Rx1PowerHighWarning, msaManager.IsBitSet(data[6], app_code.BITS.BIT5));
                    ChangeStatusWarning(ref l_Rx1PowerLowWarning, msaManager.IsBitSet(data[6], app_code.BITS.BIT4));

                    ChangeStatusWarning(ref l_Rx2PowerHighAlarm, msaManager.IsBitSet(data[6], app_code.BITS.BIT3));
                    ChangeStatusWarning(ref l_Rx2PowerLowAlarm, msaManager.IsBitSet(data[6], app_code.BITS.BIT2));
                    ChangeStatusWarning(ref l_Rx2PowerHighWarning, msaManager.IsBitSet(data[6], app_code.BITS.BIT1));
                    ChangeStatusWarning(ref l_Rx2PowerLowWarning, msaManager.IsBitSet(data[6], app_code.BITS.BIT0));

                    ChangeStatusWarning(ref l_Rx3PowerHighAlarm, msaManager.IsBitSet(data[7], app_code.BITS.BIT7));
                    ChangeStatusWarning(ref l_Rx3PowerLowAlarm, msaManager.IsBitSet(data[7], app_code.BITS.BIT6));
                    ChangeStatusWarning(ref l_Rx3PowerHighWarning, msaManager.IsBitSet(data[7], app_code.BITS.BIT5));
                    ChangeStatusWarning(ref l_Rx3PowerLowWarnin, msaManager.IsBitSet(data[7], app_code.BITS.BIT4));

                    ChangeStatusWarning(ref l_Rx4PowerHighAlarm, msaManager.IsBitSet(data[7], app_code.BITS.BIT3));
                    ChangeStatusWarning(ref l_Rx4PowerLowAlarm, msaManager.IsBitSet(data[7], app_code.BITS.BIT2));
                    ChangeStatusWarning(ref l_Rx4PowerHighWarning, msaManager.IsBitSet(data[7], app_code.BITS.BIT1));
                    ChangeStatusWarning(ref l_Rx4PowerLowWarnin, msaManager.IsBitSet(data[7], app_code.BITS.BIT0));

                    // Transmit bias flags use the same two-lanes-per-byte layout, data[8] for Tx1
                    // and Tx2 and data[9] for Tx3 and Tx4; for example data[8] = 0x84 lights the
                    // Tx1 high alarm (bit 7) and the Tx2 low alarm (bit 2).
                    ChangeStatusWarning(ref l_Tx1BiasHighAlarm, msaManager.IsBitSet(data[8], app_code.BITS.BIT7));
                    ChangeStatusWarning(ref l_Tx1BiasLowAlarm, msaManager.IsBitSet(data[8], app_code.BITS.BIT6));
                    ChangeStatusWarning(ref l_Tx1BiasHighWarning, msaManager.IsBitSet(data[8], app_code.BITS.BIT5));
                    ChangeStatusWarning(ref l_Tx1BiasLowWarning, msaManager.IsBitSet(data[8], app_code.BITS.BIT4));

                    ChangeStatusWarning(ref l_Tx2BiasHighAlarm, msaManager.IsBitSet(data[8], app_code.BITS.BIT3));
                    ChangeStatusWarning(ref l_Tx2BiasLowAlarm, msaManager.IsBitSet(data[8], app_code.BITS.BIT2));
                    ChangeStatusWarning(ref l_Tx2BiasHighWarning, msaManager.IsBitSet(data[8], app_code.BITS.BIT1));
                    ChangeStatusWarning(ref l_Tx2BiasLowWarning, msaManager.IsBitSet(data[8], app_code.BITS.BIT0));

                    ChangeStatusWarning(ref l_Tx3BiasHighAlarm, msaManager.IsBitSet(data[9], app_code.BITS.BIT7));
                    ChangeStatusWarning(ref l_Tx3BiasLowAlarm, msaManager.IsBitSet(data[9], app_code.BITS.BIT6));
                    ChangeStatusWarning(ref l_Tx3BiasHighWarning, msaManager.IsBitSet(data[9], app_code.BITS.BIT5));
                    ChangeStatusWarning(ref l_Tx3BiasLowWarning, msaManager.IsBitSet(data[9], app_code.BITS.BIT4));

                    ChangeStatusWarning(ref l_Tx4BiasHighAlarm, msaManager.IsBitSet(data[9], app_code.BITS.BIT3));
                    ChangeStatusWarning(ref l_Tx4BiasLowAlarm, msaManager.IsBitSet(data[9], app_code.BITS.BIT2));
                    ChangeStatusWarning(ref l_Tx4BiasHighWarning, msaManager.IsBitSet(data[9], app_code.BITS.BIT1));
                    ChangeStatusWarning(ref l_Tx4BiasLowWarning, msaManager.IsBitSet(data[9], app_code.BITS.BIT0));

                    // Transmit power flags follow suit: data[10] for Tx1 and Tx2, data[11] for Tx3
                    // and Tx4, same nibble order.
                    ChangeStatusWarning(ref l_Tx1Pwr_HA, msaManager.IsBitSet(data[10], app_code.BITS.BIT7));
                    ChangeStatusWarning(ref l_Tx1Pwr_LA, msaManager.IsBitSet(data[10], app_code.BITS.BIT6));
                    ChangeStatusWarning(ref l_Tx1Pwr_HW, msaManager.IsBitSet(data[10], app_code.BITS.BIT5));
                    ChangeStatusWarning(ref l_Tx1Pwr_LW, msaManager.IsBitSet(data[10], app_code.BITS.BIT4));

                    ChangeStatusWarning(ref l_Tx2Pwr_HA, msaManager.IsBitSet(data[10], app_code.BITS.BIT3));
                    ChangeStatusWarning(ref l_Tx2Pwr_LA, msaManager.IsBitSet(data[10], app_code.BITS.BIT2));
                    ChangeStatusWarning(ref l_Tx2Pwr_HW, msaManager.IsBitSet(data[10], app_code.BITS.BIT1));
                    ChangeStatusWarning(ref l_Tx2Pwr_LW, msaManager.IsBitSet(data[10], app_code.BITS.BIT0));

                    ChangeStatusWarning(ref l_Tx3Pwr_HA, msaManager.IsBitSet(data[11], app_code.BITS.BIT7));
                    ChangeStatusWarning(ref l_Tx3Pwr_LA, msaManager.IsBitSet(data[11], app_code.BITS.BIT6));
                    ChangeStatusWarning(ref l_Tx3Pwr_HW, msaManager.IsBitSet(data[11], app_code.BITS.BIT5));
                    ChangeStatusWarning(ref l_Tx3Pwr_LW, msaManager.IsBitSet(data[11], app_code.BITS.BIT4));

                    ChangeStatusWarning(ref l_Tx4Pwr_HA, msaManager.IsBitSet(data[11], app_code.BITS.BIT3));
                    ChangeStatusWarning(ref l_Tx4Pwr_LA, msaManager.IsBitSet(data[11], app_code.BITS.BIT2));
                    ChangeStatusWarning(ref l_Tx4Pwr_HW, msaManager.IsBitSet(data[11], app_code.BITS.BIT1));
                    ChangeStatusWarning(ref l_Tx4Pwr_LW, msaManager.IsBitSet(data[11], app_code.BITS.BIT0));

                    // Continues only while threadIsSleep is still false; the next pass then enters
                    // the idle branch and sets it. Once threadIsSleep is true, this check lets the
                    // pass run on.
                    if (requestSleep && !threadIsSleep)  continue;
                       
                    //Monitoring values Monitor

                    if (is_mw)
                    {
                        // Each power reading is a 2-byte value, at offsets 34 to 40 for receive
                        // and 50 to 56 for transmit; dividing by 10000 gives the milliwatt figure
                        // shown, so raw 5000 displays 0.5.
                        SetTextBoxt(tb_Rx1PowerMeas, (msaManager.ReadXBuffer(34, 2) / 10000.0 ).ToString());
                        SetTextBoxt(tb_Rx2PowerMeas, (msaManager.ReadXBuffer(36, 2) / 10000.0 ).ToString());
                        SetTextBoxt(tb_Rx3PowerMeas, (msaManager.ReadXBuffer(38, 2) / 10000.0 ).ToString());
                        SetTextBoxt(tb_Rx4PowerMeas, (msaManager.ReadXBuffer(40, 2) / 10000.0 ).ToString());                        
                        SetTextBoxt(tb_Tx1PwrMeas, (msaManager.ReadXBuffer(50, 2) / 10000.0 ).ToString());
                        SetTextBoxt(tb_Tx2PwrMeas, (msaManager.ReadXBuffer(52, 2) / 10000.0 ).ToString());
                        SetTextBoxt(tb_Tx3PwrMeas, (msaManager.ReadXBuffer(54, 2) / 10000.0 ).ToString());
                        SetTextBoxt(tb_Tx4PwrMeas, (msaManager.ReadXBuffer(56, 2) / 10000.0 ).ToString());
                    }
                    else //dbm
                    {
                        // The dBm form is 10·log10 of the same milliwatt value, printed to five
                        // decimals: raw 5000 gives 0.5 and -3.01030, and raw 10000 gives 0.00000.
                        // A raw 0 makes Log10 return negative infinity, which appears as infinity
                        // text rather than a number.
                        SetTextBoxt(tb_Rx1PowerMeas, (10 * Math.Log10(msaManager.ReadXBuffer(34, 2) / 10000.0)).ToString("F5"));
                        SetTextBoxt(tb_Rx2PowerMeas, (10 * Math.Log10(msaManager.ReadXBuffer(36, 2) / 10000.0)).ToString("F5"));
                        SetTextBoxt(tb_Rx3PowerMeas, (10 * Math.Log10(msaManager.ReadXBuffer(38, 2) / 10000.0)).ToString("F5"));
                        SetTextBoxt(tb_Rx4PowerMeas, (10 * Math.Log10(msaManager.ReadXBuffer(40, 2) / 10000.0)).ToString("F5"));
                                                  
                        // Transmit power uses the same conversion on offsets 50 to 56.
                        SetTextBoxt(tb_Tx1PwrMeas, (10 * Math.Log10(msaManager.ReadXBuffer(50, 2) / 10000.0)).ToString("F5"));
                        SetTextBoxt(tb_Tx2PwrMeas, (10 * Math.Log10(msaManager.ReadXBuffer(52, 2) / 10000.0)).ToString("F5"));
                        SetTextBoxt(tb_Tx3PwrMeas, (10 * Math.Log10(msaManager.ReadXBuffer(54, 2) / 10000.0)).ToString("F5"));
                        SetTextBoxt(tb_Tx4PwrMeas, (10 * Math.Log10(msaManager.ReadXBuffer(56, 2) / 10000.0)).ToString("F5"));
                    }

                    // Bias readings at offsets 42 to 48 are scaled by 0.002 per count, so raw 3000
                    // shows 6; the milliwatt/dBm switch does not apply here.
                    SetTextBoxt(tb_Tx1BiasMeas, (msaManager.ReadXBuffer(42, 2) * 0.002).ToString());
                    SetTextBoxt(tb_Tx2BiasMeas, (msaManager.ReadXBuffer(44, 2) * 0.002).ToString());
                    SetTextBoxt(tb_Tx3BiasMeas, (msaManager.ReadXBuffer(46, 2) * 0.002).ToString());
                    SetTextBoxt(tb_Tx4BiasMeas, (msaManager.ReadXBuffer(48, 2) * 0.002).ToString());

                    // Temperature and supply voltage come already converted from msaManager rather
                    // than from a raw offset read here.
                    SetTextBoxt(tb_ModTempMeas, msaManager.TemperatureMeasurement().ToString());
                    //vcc value
                    SetTextBoxt(tb_ModVccMeas, msaManager.SuplyVoltageMeasurements().ToString());

                    // Same early exit as before the readings, placed so a sleep request skips the
                    // control-register reads.
                    if (requestSleep && !threadIsSleep)  continue;


                    //rateSquelch
                    x2 = msaManager.ReadSquelch(194);  //reg : 194 : returns sqelches
                    // Register 194's low four bits drive four indicators, from bit 3 down to bit
                    // 0.
                    ChangeStatus(ref i_RxSquelchDisable, msaManager.IsBitSet(x2, app_code.BITS.BIT3));
                    ChangeStatus(ref i_RxOutputDIsable, msaManager.IsBitSet(x2, app_code.BITS.BIT2));
                    ChangeStatus(ref i_TxSquelchDisable, msaManager.IsBitSet(x2, app_code.BITS.BIT1));
                    ChangeStatus(ref i_TxSquelch, msaManager.IsBitSet(x2, app_code.BITS.BIT0));

                    //add TxOuto Disable
                    x2 = msaManager.ReadSquelch(195);  //reg : 195 : returns output 
                    // Register 195 is decoded bit by bit: bits 7 and 6 go to the two upper-memory
                    // indicators, then bits 4, 3, 2 and 1 follow below.
                    ChangeStatus(ref i_UpperMemory02, msaManager.IsBitSet(x2, app_code.BITS.BIT7));
                    ChangeStatus(ref i_UpperMemory01, msaManager.IsBitSet(x2, app_code.BITS.BIT6));

                    ChangeStatus(ref i_TxOutputDisable, msaManager.IsBitSet(x2, app_code.BITS.BIT4));
                    ChangeStatus(ref i_TxFault, msaManager.IsBitSet(x2, app_code.BITS.BIT3));

                    ChangeStatus(ref i_TxSqulechOMA, msaManager.IsBitSet(x2, app_code.BITS.BIT2));
                    // Bit 2 drives both squelch-mode indicators with opposite values, so OMA and
                    // Pave are never shown in the same state.
                    ChangeStatus(ref i_TxSqulechPave, !msaManager.IsBitSet(x2, app_code.BITS.BIT2));

                    ChangeStatus(ref i_TxLOS, msaManager.IsBitSet(x2, app_code.BITS.BIT1));


                    //AOC

                    //Monitor value got by AOC

                    // only for Monitor via Background process, for UI timer, update is called from ExecutebyApplicationString
                    if (requestSleep && !threadIsSleep)  continue;
                    // With AOCUpdateWithMonitor set, each pass also refreshes temperature, the
                    // three supply readings and the current sense through the AOC helpers, so
                    // those values update at the loop's pace.
                    if (AOCUpdateWithMonitor == true)
                    {
                        //read all monitor values


                        GetTemperature();
                        GetVCC();
                        GetVCCTX();
                        GetVCCRX();
                        ReadCurrentSens();

                    }
                    // readmonitor adds about 500 ms between passes, as ten 50 ms naps; when it is
                    // false, the next pass starts with no delay.
                    if (readmonitor == true)
                    {                        
                        for (int i = 0; i < 10; i++)
                        {
                            // This continue only skips the rest of one for iteration, so a pending
                            // sleep request cuts the remaining naps short; the while loop then
                            // restarts and reaches the idle branch.
                            if (requestSleep && !threadIsSleep) continue;
                            Thread.Sleep(50);
                        }
                    }//end if reg
                
            }  //if not sleepu
          
           }

        } //monitor
        
        
               /// <summary>
               /// Writes every high and low alarm mask bit in one batch from the current state of
               /// its control. This covers the per-lane receive power and transmit bias registers
               /// plus the Vcc and temperature registers; warning, LOS and fault masks are left
               /// untouched. Nothing catches a throw, so ResumeMonitor runs only if every write
               /// returns normally.
               /// </summary>
               private void set_clear_all_alarms()
        {        
            //pause the monitoring because some flag are sticky. carrefull to reectivate
           
            PauseMonitor();
            //upper mask la/ha
            msaManager.RxTxTempVccCheckBox(0xF2, QSFPuserGUI.app_code.BITS.BIT7, rb_Rx1HighPowerAlarmMask.IsChecked.Value,3);
            // The register layout mirrors the flag bytes: 0xF2 holds Rx1 (bit 7) and Rx2 (bit 3),
            // 0xF3 holds Rx3 and Rx4, 0xF4 holds Tx1 and Tx2 bias, and 0xF5 holds Tx3 and Tx4
            // bias. The extra argument 3 goes only with these per-lane registers.
            msaManager.RxTxTempVccCheckBox(0xF2, QSFPuserGUI.app_code.BITS.BIT3, rb_Rx2HighPowerAlarmMask.IsChecked.Value,3);
            msaManager.RxTxTempVccCheckBox(0xF3, QSFPuserGUI.app_code.BITS.BIT7, rb_Rx3HighPowerAlarmMask.IsChecked.Value,3);
            msaManager.RxTxTempVccCheckBox(0xF3, QSFPuserGUI.app_code.BITS.BIT3, rb_Rx4HighPowerAlarmMask.IsChecked.Value,3);

            msaManager.RxTxTempVccCheckBox(0xF4, QSFPuserGUI.app_code.BITS.BIT7, rb_Tx1HighBiasAlarmMask.IsChecked.Value,3);
            msaManager.RxTxTempVccCheckBox(0xF4, QSFPuserGUI.app_code.BITS.BIT3, rb_Tx2HighBiasAlarmMask.IsChecked.Value,3);
            msaManager.RxTxTempVccCheckBox(0xF5, QSFPuserGUI.app_code.BITS.BIT7, rb_Tx3HighBiasAlarmMask.IsChecked.Value,3);
            msaManager.RxTxTempVccCheckBox(0xF5, QSFPuserGUI.app_code.BITS.BIT3, rb_Tx4HighBiasAlarmMask.IsChecked.Value,3);

            // The Vcc and temperature high alarm masks use bit 7 of 0x68 and 0x67 and are called
            // without the trailing argument, like the single-control handlers below.
            msaManager.RxTxTempVccCheckBox(0x68, QSFPuserGUI.app_code.BITS.BIT7, rb_MODVccHighAlarm.IsChecked.Value);
            msaManager.RxTxTempVccCheckBox(0x67, QSFPuserGUI.app_code.BITS.BIT7, rb_MODTempHighAlarm.IsChecked.Value);



            //upper mask la/ha
            msaManager.RxTxTempVccCheckBox(0xF2, QSFPuserGUI.app_code.BITS.BIT6, rb_Rx1LowPowerAlarmMask.IsChecked.Value,3);
            // Low alarm masks reuse the same registers one bit lower: bit 6 for the odd lane and
            // bit 2 for the even lane.
            msaManager.RxTxTempVccCheckBox(0xF2, QSFPuserGUI.app_code.BITS.BIT2, rb_Rx2LowPowerAlarmMask.IsChecked.Value,3);
            msaManager.RxTxTempVccCheckBox(0xF3, QSFPuserGUI.app_code.BITS.BIT6, rb_Rx3LowPowerAlarmMask.IsChecked.Value,3);
            msaManager.RxTxTempVccCheckBox(0xF3, QSFPuserGUI.app_code.BITS.BIT2, rb_Rx4LowPowerAlarmMask.IsChecked.Value,3);

            msaManager.RxTxTempVccCheckBox(0xF4, QSFPuserGUI.app_code.BITS.BIT6, rb_Tx1LowBiasAlarmMask.IsChecked.Value,3);
            msaManager.RxTxTempVccCheckBox(0xF4, QSFPuserGUI.app_code.BITS.BIT2, rb_Tx2LowBiasAlarmMask.IsChecked.Value,3);
            msaManager.RxTxTempVccCheckBox(0xF5, QSFPuserGUI.app_code.BITS.BIT6, rb_Tx3LowBiasAlarmMask.IsChecked.Value,3);
            msaManager.RxTxTempVccCheckBox(0xF5, QSFPuserGUI.app_code.BITS.BIT2, rb_Tx4LowBiasAlarmMask.IsChecked.Value,3);

            msaManager.RxTxTempVccCheckBox(0x68, QSFPuserGUI.app_code.BITS.BIT6, rb_MODVccLowAlarm.IsChecked.Value);
            msaManager.RxTxTempVccCheckBox(0x67, QSFPuserGUI.app_code.BITS.BIT6, rb_MODTempLowAlarm.IsChecked.Value);


            // Placed after the last write, so the whole batch of mask writes sits inside one
            // pause.
            ResumeMonitor();



        }
        

        /// <summary>
        /// Each handler below writes one mask bit from its control's IsChecked inside a
        /// PauseMonitor/ResumeMonitor pair. IsChecked is a nullable bool, so .Value throws
        /// InvalidOperationException if the control is indeterminate, and ResumeMonitor is then not
        /// reached. Register 0x64 holds the LOS masks in the same order as data[0], with bits 7 to
        /// 4 for Tx4 down to Tx1.
        /// </summary>
        private void rb_Tx4MaskLOS_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(0x64, QSFPuserGUI.app_code.BITS.BIT7, rb_Tx4MaskLOS.IsChecked.Value);
            ResumeMonitor();
        }

        private void rb_Tx3MaskLOS_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(0x64, QSFPuserGUI.app_code.BITS.BIT6, rb_Tx3MaskLOS.IsChecked.Value);
            ResumeMonitor();
        }

        private void rb_Tx2MaskLOS_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(0x64, QSFPuserGUI.app_code.BITS.BIT5, rb_Tx2MaskLOS.IsChecked.Value);
            ResumeMonitor();
        }

        private void rb_Tx1MaskLOS_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(0x64, QSFPuserGUI.app_code.BITS.BIT4, rb_Tx1MaskLOS.IsChecked.Value);
            ResumeMonitor();
        }

        /// <summary>
        /// Receive LOS masks occupy bits 3 to 0 of 0x64, Rx4 down to Rx1.
        /// </summary>
        private void rb_Rx4MaskLOS_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(0x64, QSFPuserGUI.app_code.BITS.BIT3, rb_Rx4MaskLOS.IsChecked.Value);
            ResumeMonitor();
        }

        private void rb_Rx3MaskLOS_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(0x64, QSFPuserGUI.app_code.BITS.BIT2, rb_Rx3MaskLOS.IsChecked.Value);
            ResumeMonitor();
        }

        private void rb_Rx2MaskLOS_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(0x64, QSFPuserGUI.app_code.BITS.BIT1, rb_Rx2MaskLOS.IsChecked.Value);
            ResumeMonitor();
        }

        private void rb_Rx1MaskLOS_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(0x64, QSFPuserGUI.app_code.BITS.BIT0, rb_Rx1MaskLOS.IsChecked.Value);
            ResumeMonitor();
        }

        /// <summary>
        /// Transmit fault masks are the low nibble of 0x65, bit 3 for Tx4 down to bit 0 for Tx1,
        /// matching data[1].
        /// </summary>
        private void rb_Tx4MaskFault_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(0x65, QSFPuserGUI.app_code.BITS.BIT3, rb_Tx4MaskFault.IsChecked.Value);
            ResumeMonitor();
        }

        private void rb_Tx3MaskFault_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(0x65, QSFPuserGUI.app_code.BITS.BIT2, rb_Tx3MaskFault.IsChecked.Value);
            ResumeMonitor();
        }

        private void rb_Tx2MaskFault_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(0x65, QSFPuserGUI.app_code.BITS.BIT1, rb_Tx2MaskFault.IsChecked.Value);
            ResumeMonitor();
        }

        private void rb_Tx1MaskFault_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(0x65, QSFPuserGUI.app_code.BITS.BIT0, rb_Tx1MaskFault.IsChecked.Value);
            ResumeMonitor();
        }

        /// <summary>
        /// Temperature masks live in 0x67 in the same order as data[3]: bit 7 high alarm, 6 low
        /// alarm, 5 high warning, 4 low warning. The two alarm bits are also rewritten by
        /// set_clear_all_alarms.
        /// </summary>
        private void rb_MODTempHighAlarm_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(0x67, QSFPuserGUI.app_code.BITS.BIT7, rb_MODTempHighAlarm.IsChecked.Value);
            ResumeMonitor();
        }

        private void rb_MODTempLowAlarm_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(0x67, QSFPuserGUI.app_code.BITS.BIT6, rb_MODTempLowAlarm.IsChecked.Value);
            ResumeMonitor();
        }

        private void rb_MODTempHighWarningMask_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(0x67, QSFPuserGUI.app_code.BITS.BIT5, rb_MODTempHighWarningMask.IsChecked.Value);
            ResumeMonitor();
        }

        private void rb_MODTempLowWarningMask_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(0x67, QSFPuserGUI.app_code.BITS.BIT4, rb_MODTempLowWarningMask.IsChecked.Value);
            ResumeMonitor();
        }

        /// <summary>
        /// 0x68 holds the Vcc masks with the same bit order as temperature, matching data[4].
        /// </summary>
        private void rb_MODVccHighAlarm_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(0x68, QSFPuserGUI.app_code.BITS.BIT7, rb_MODVccHighAlarm.IsChecked.Value);
            ResumeMonitor();
        }

        private void rb_MODVccLowAlarm_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(0x68, QSFPuserGUI.app_code.BITS.BIT6, rb_MODVccLowAlarm.IsChecked.Value);
            ResumeMonitor();
        }

        /// <summary>
        /// Vcc warning masks, like the temperature warning masks, are written only by these single
        /// handlers and not by set_clear_all_alarms.
        /// </summary>
        private void rb_MODVccHighWarningMask_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(0x68, QSFPuserGUI.app_code.BITS.BIT5, rb_MODVccHighWarningMask.IsChecked.Value);
            ResumeMonitor();
        }

        private void rb_MODVccLowWarningMask_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(0x68, QSFPuserGUI.app_code.BITS.BIT4, rb_MODVccLowWarningMask.IsChecked.Value);
            ResumeMonitor();
        }

        

        
    } //mainwindow

  
  } //namespace
