/*
 * Runs one background thread that takes queued requests off a shared BlockingCollection and turns
 * each into transport bytes through the abstract CreateBytes. It then writes and reads them
 * through the connection's stream with retries, and finally stores a parsed response or a FAILED
 * state in the request's FutureResponse. Subclasses supply the framing, the write, the read and
 * the transaction identifier, and CreateSender picks the subclass from the communication type. The
 * current request is kept in a field that UpdateFutureResponse reads, so requests are handled one
 * at a time on the sender thread.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using com.dalrodor.comm;
using com.dalrodor.util;
using com.dalrodor.nonmodbus;
using log4net;
using System.Threading;

namespace com.dalrodor.modbus
{
   /// <summary>
   /// Send the Modbus Request to the Slave/Server and return it's response Object
   /// </summary>
   public abstract class ModbusSender
   {
      /// <summary>
      /// Request being handled right now; each TryTake sets it, and UpdateFutureResponse and the
      /// error handler in ThreadRunFunction read it again.
      /// </summary>
      private ModbusRequestConnectionResponseInfo objModbusRequestConnectionResponseInfo = null;
      /// <summary>
      /// Queue shared with whatever enqueues requests; the code here only takes from it.
      /// </summary>
      private BlockingCollection<ModbusRequestConnectionResponseInfo> objRequestBlockingCollection = null;
      private Thread objThread = null;
      private static readonly ILog senderLogger = LogManager.GetLogger("SenderLogger");
      private static readonly ILog queryResponseLogger = LogManager.GetLogger("QueryResponseLogger");
      /// <summary>
      /// Counted on the sender thread inside SendData: the total goes up once per attempt before
      /// WriteData, pass on a non-empty reply and fail on a null or empty reply, so attempts that
      /// throw add to the total only.
      /// </summary>
      private int queryTotalCounter = 0;
      private int queryPassCounter = 0;
      private int queryFailCounter = 0;
      /// <summary>
      /// Volatile so that the false written by ShutdownThread from another thread is seen by the
      /// loop in ThreadRunFunction.
      /// </summary>
      private volatile bool bThreadRunning = true;
       private readonly object _sendLock = new object();

      /// <summary>
      /// Subclasses build the transport frame, write it, read the reply and report the transaction
      /// identifier; SendData calls WriteData and then ReadData on the same locked stream.
      /// </summary>
      internal abstract byte[] CreateBytes(DalrodorModbusPDU objDalrodorModbusPDU, ConnectionInfo objConnectionInfo);
      internal abstract byte[] ReadData(Stream objOutputStream, ConnectionInfo objConnectionInfo, DalrodorModbusPDU objDalrodorModbusPDU);
      internal abstract void WriteData(Stream objOutputStream, byte[] byteArrData, ConnectionInfo objConnectionInfo, DalrodorModbusPDU objDalrodorModbusPDU);
      internal abstract ushort GetTransactionIdentifier();

      //constructor
      internal ModbusSender(BlockingCollection<ModbusRequestConnectionResponseInfo> objRequestBlockingCollection)
      {
         this.objRequestBlockingCollection = objRequestBlockingCollection;
         senderLogger.Info("@ModbusSender, instance created.");
         queryResponseLogger.Info("@ModbusSender, instance created.");
      }

      /// <summary>
      /// Maps the communication type to a subclass, and only ASCII takes the character and line
      /// delays. Any other enum value returns null, so the result must be checked before
      /// StartThread is called on it.
      /// </summary>
      internal static ModbusSender CreateSender(enumCommunicationType objEnumCommunicationType, BlockingCollection<ModbusRequestConnectionResponseInfo> objRequestBlockingCollection, int iCharDelay, int iLineDelay)
      {
         ModbusSender objQuerySender = null;
         if (objEnumCommunicationType == enumCommunicationType.TCPIP)
         {
            objQuerySender = new ModbusTcpIpSender(objRequestBlockingCollection);
         }
         else if (objEnumCommunicationType == enumCommunicationType.ASCII)
         {
            objQuerySender = new ModbusAsciiSender(objRequestBlockingCollection, iCharDelay, iLineDelay);
         }
         else if (objEnumCommunicationType == enumCommunicationType.RTU)
         {
            objQuerySender = new ModbusRtuSender(objRequestBlockingCollection);
         }
         else if (objEnumCommunicationType == enumCommunicationType.USB)
         {
            objQuerySender = new ModbusUsbSender(objRequestBlockingCollection);
         }
         else if (objEnumCommunicationType == enumCommunicationType.FILE)
         {
            objQuerySender = new ModbusFileSender(objRequestBlockingCollection);
         }
         return objQuerySender;
      }

      //start thread
      internal void StartThread()
      {
         // A background thread does not keep the process alive once foreground threads end. Each
         // call starts another thread taking from the same queue.
         this.objThread = new Thread(new ThreadStart(this.ThreadRunFunction));
         this.objThread.IsBackground = true;
         this.objThread.Name = "ModbusSenderThread";
         this.objThread.Start();
      }

      internal void ShutdownThread()
      {
         this.bThreadRunning = false; // request thread to stop
         // Interrupt makes a blocked TryTake throw ThreadInterruptedException. The catch inside
         // the loop logs it, the request field is still null so no states change, and the while
         // condition then ends the loop. If the thread is busy, the interrupt lands at its next
         // blocking wait.
         if (this.objThread != null)
         {
            // unblock a waiting TryTake() call
            try { this.objThread.Interrupt(); } catch { }
         }
      }

      /// <summary>
      /// Each request moves its future through READYTOSEND, then OPEN on every attempt in SendData,
      /// then SUCCESSFULL or FAILED, and finally receives its response from UpdateFutureResponse.
      /// The connection is set AVAILABLE again on success, failure or exception.
      /// </summary>
      internal void ThreadRunFunction()
      {
          ConnectionInfo objConnectionInfo = null;
          DalrodorModbusPDU objDalrodorModbusPDU = null;
          try
          {
              try
              {
                  while (bThreadRunning)
                  {
                      try
                      {
                          // Cleared first so that a throw from TryTake, such as an interrupt, does
                          // not make the catch below mark the previous request FAILED.
                          objModbusRequestConnectionResponseInfo = null;
                          // With Timeout.Infinite, TryTake returns false only once CompleteAdding
                          // has been called and the queue is empty; a null item is skipped the
                          // same way.
                          senderLogger.Info("@ThreadRunFunction = before BlockingCollection.TryTake(Timeout.Infinite), Time: " + DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss.fff"));
                          //blocking call without timeout
                          if (objRequestBlockingCollection.TryTake(out objModbusRequestConnectionResponseInfo, Timeout.Infinite) && objModbusRequestConnectionResponseInfo != null)
                          {

                              FutureResponse objModbusFutureResponse = objModbusRequestConnectionResponseInfo.GetModbusFutureResponse();
                              objConnectionInfo = objModbusRequestConnectionResponseInfo.GetConnectionInfo();
                              objDalrodorModbusPDU = objModbusRequestConnectionResponseInfo.GetDalrodorModbusPDU();
                              senderLogger.Info("@ThreadRunFunction = after BlockingCollection.TryTake(Timeout.Infinite), IpAddress: " + objConnectionInfo.IpAddress + ", DeviceAddress: " + objDalrodorModbusPDU.GetDeviceAddress() + ", RetrieveTime: " + DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss.fff"));

                              // Framing happens once per request, and every retry in SendData
                              // resends these same bytes.
                              byte[] byteArrData = CreateBytes(objDalrodorModbusPDU, objConnectionInfo);
                              objModbusFutureResponse.SetState(enumResponseState.READYTOSEND);

                              byte[] byteArrReceivedData = null;

                              senderLogger.Info("@ThreadRunFunction, IpAddress: " + objConnectionInfo.IpAddress + ", DeviceAddress: " + objDalrodorModbusPDU.GetDeviceAddress() + ", ReqData: " + ByteUtility.ByteArrayToString(byteArrData));

                              if (objConnectionInfo != null)
                                  byteArrReceivedData = SendData(objModbusFutureResponse, objConnectionInfo, objDalrodorModbusPDU, byteArrData);

                              if (byteArrReceivedData != null)
                                  senderLogger.Info("@ThreadRunFunction, IpAddress: " + objConnectionInfo.IpAddress + ", DeviceAddress: " + objDalrodorModbusPDU.GetDeviceAddress() + ", ResData: " + ByteUtility.ByteArrayToString(byteArrReceivedData));
                              else
                                  senderLogger.Info("@ThreadRunFunction, IpAddress: " + objConnectionInfo.IpAddress + ", DeviceAddress: " + objDalrodorModbusPDU.GetDeviceAddress() + ", ResData: " + "null data");

                              // The connection is marked AVAILABLE before UpdateFutureResponse and
                              // again after it, each time in its own try, so a failing SetState
                              // cannot skip the response update or the rest of the loop.
                              try
                              {
                                  if (objConnectionInfo != null)
                                  {
                                      objConnectionInfo.SetState(enumState.AVAILABLE);
                                  }
                              }
                              catch
                              {

                              }
                              UpdateFutureResponse(objModbusFutureResponse, byteArrReceivedData);
                              try
                              {
                                  if (objConnectionInfo != null)
                                  {
                                      objConnectionInfo.SetState(enumState.AVAILABLE);
                                  }
                              }
                              catch
                              {

                              }
                              senderLogger.Info("@ThreadRunFunction, after UpdateFutureResponse, IpAddress: " + objConnectionInfo.IpAddress + ", DeviceAddress: " + objDalrodorModbusPDU.GetDeviceAddress());
                          }
                      }
                      catch (Exception ex)
                      {
                          senderLogger.Error("@ThreadRunFunction, IpAddress: " + objConnectionInfo?.IpAddress + ", DeviceAddress: " + objDalrodorModbusPDU?.GetDeviceAddress() + ", Exception(InsideWhile): " + ex.ToString());
                          // Only the request taken in this iteration is touched. Each state change
                          // has its own try, so the FAILED mark is still set if releasing the
                          // connection throws.
                          if (objModbusRequestConnectionResponseInfo != null)
                          {
                              try { objModbusRequestConnectionResponseInfo.GetConnectionInfo()?.SetState(enumState.AVAILABLE); } catch { }
                              try { objModbusRequestConnectionResponseInfo.GetModbusFutureResponse()?.SetState(enumResponseState.FAILED); } catch { }
                          }
                      }
                  }
              }
              catch (Exception ex)
              {
                  // Reached only if something escapes the inner catch, such as a throw from its
                  // own logging; the thread then ends.
                  senderLogger.Error("@ThreadRunFunction, IpAddress: " + objConnectionInfo?.IpAddress + ", DeviceAddress: " + objDalrodorModbusPDU?.GetDeviceAddress() + ", Exception(OutsideWhile): " + ex.ToString());
              }
          }
          finally
          {
              // On thread exit, the connection of the last request handled is set back to
              // AVAILABLE.
              try
              {
                  if (objConnectionInfo != null)
                  {
                      objConnectionInfo.SetState(enumState.AVAILABLE);
                  }
              }
              catch
              {

              }
          }
      }

      /// <summary>
      /// Tries up to GetRetry() times and returns the bytes from the last attempt that set them,
      /// and the first non-empty reply ends the loop at once. With GetRetry() of 0 or less nothing
      /// is sent and null is returned. Example: with retry 3 and replies of null, empty, then 5
      /// bytes, the fail count rises by 2, the pass count by 1, and the 5 bytes are returned.
      /// </summary>
      internal byte[] SendData(FutureResponse objModbusFutureResponse, ConnectionInfo objConnectionInfo, DalrodorModbusPDU objDalrodorModbusPDU, byte[] byteArrData)
      {
         byte[] byteArrReceivedData = null;
         int i = 0;
         try
         {
            while (i <= objConnectionInfo.GetRetry() - 1)
            {
               try
               {
                  Stream objOutputStream = objConnectionInfo.GetOutputStream();
                  // A null stream skips the attempt without sleeping, counting or changing state,
                  // but the retry counter still advances.
                  if (objOutputStream != null)
                  {
                     // Locking the stream object keeps this write/read pair from interleaving with
                     // any other code that locks the same stream. The 500 ms pause before a retry
                     // is taken while the lock is held.
                     lock (objOutputStream)
                     {
                        if (i > 0)
                        {
                           senderLogger.Info("@SendData, IpAddress: " + objConnectionInfo.IpAddress + ", DeviceAddress: " + objDalrodorModbusPDU.GetDeviceAddress() + ", ReqData[Retry(" + i + ")] : Thread sleep 0.5 sec");
                           Thread.Sleep(500);
                        }
                        objModbusFutureResponse.SetState(enumResponseState.OPEN);

                        // One-character tag written into the query/response log. It is '-' for
                        // non-TCP links and otherwise 'O', which becomes 'M' when byte 7 is '+'
                        // and 'C' when bytes 8 and 9 are 0x0E 0xD7; the later check wins.
                        Char cModbusRequestType = '-';
                        if (objConnectionInfo.GetCommunicationType() == enumCommunicationType.TCPIP)
                        {
                           cModbusRequestType = 'O';                                      // default- Others
                           if (byteArrData != null && byteArrData.Length > 7)
                           {
                              if (byteArrData[7] == '+')
                              {
                                 cModbusRequestType = 'M';                                // MessengerSnapshot
                              }
                           }
                           if (byteArrData != null && byteArrData.Length > 9)
                           {
                              if (byteArrData[8] == 0x0E && byteArrData[9] == 0xD7)
                              {
                                 cModbusRequestType = 'C';                                // Comets
                              }
                           }
                        }

                        senderLogger.Info("@SendData, IpAddress: " + objConnectionInfo.IpAddress + ", DeviceAddress: " + objDalrodorModbusPDU.GetDeviceAddress() + ", ReqData[Retry(" + i + ")] : " + ByteUtility.ByteArrayToString(byteArrData));
                        queryResponseLogger.Info("@ThreadRunFunction, IpAddress: " + objConnectionInfo.IpAddress + ", DeviceAddress: " + objDalrodorModbusPDU.GetDeviceAddress() + ", ReqData[Retry(" + i + ")] : ," + cModbusRequestType.ToString() + "," + ByteUtility.ByteArrayToString(byteArrData));
                        queryTotalCounter++;
                        WriteData(objOutputStream, byteArrData, objConnectionInfo, objDalrodorModbusPDU);

                        //read the response back
                        byteArrReceivedData = ReadData(objOutputStream, objConnectionInfo, objDalrodorModbusPDU);

                        if (byteArrReceivedData != null)
                        {
                           queryResponseLogger.Info("@ThreadRunFunction, IpAddress: " + objConnectionInfo.IpAddress + ", DeviceAddress: " + objDalrodorModbusPDU.GetDeviceAddress() + ", ResData[Retry(" + i + ")] : ," + cModbusRequestType.ToString() + "," + ByteUtility.ByteArrayToString(byteArrReceivedData));
                           senderLogger.Info("@SendData, IpAddress: " + objConnectionInfo.IpAddress + ", DeviceAddress: " + objDalrodorModbusPDU.GetDeviceAddress() + ", ResData[Retry(" + i + ")] : " + ByteUtility.ByteArrayToString(byteArrReceivedData));
                        }
                        else
                        {
                           queryResponseLogger.Info("@ThreadRunFunction, IpAddress: " + objConnectionInfo.IpAddress + ", DeviceAddress: " + objDalrodorModbusPDU.GetDeviceAddress() + ", ResData[Retry(" + i + ")] : ," + cModbusRequestType.ToString() + ",null");
                           senderLogger.Info("@SendData, IpAddress: " + objConnectionInfo.IpAddress + ", DeviceAddress: " + objDalrodorModbusPDU.GetDeviceAddress() + ", ResData[Retry(" + i + ")] : null");
                        }
                        // An empty array counts as a failed attempt just like null, so the loop
                        // retries, and the stream is released in both branches before the next
                        // attempt.
                        if ((byteArrReceivedData != null) && (byteArrReceivedData.Length != 0))
                        {
                           queryPassCounter++;
                           objConnectionInfo.ReleaseOutputStream();
                           objModbusFutureResponse.SetState(enumResponseState.SUCCESSFULL);
                           break;
                        }
                        else
                        {
                           queryFailCounter++;
                           objConnectionInfo.ReleaseOutputStream();
                        }
                     }//lock Ends
                  }//(objOutputStream != null) Ends
               }
                catch (Exception ex)
                {
                    senderLogger.Error("@SendData, IpAddress: " + objConnectionInfo.IpAddress + ", DeviceAddress: " + objDalrodorModbusPDU.GetDeviceAddress() + ", Exception(InsideWhile) : " + ex.ToString());
                    objConnectionInfo.ReleaseOutputStream();
                    // A HID link that failed (unplugged, timed out) is dropped, so the next
                    // GetOutputStream opens the device again instead of reusing the dead stream.
                    if (ex is IOException && objConnectionInfo.GetCommunicationType() == enumCommunicationType.USB)
                        objConnectionInfo.ReleaseConnection();
                    // Matched by exact type, so subclasses of ModbusResponseCheckException are not
                    // handled here. The carried frame becomes a Modbus exception reply: 0x80 is
                    // added to the function code at index 1 (0x03 becomes 0x83) and the exception
                    // code goes to index 2. Retries continue, and a later attempt that reaches
                    // ReadData overwrites this frame.
                    if (ex.GetType() == typeof(ModbusResponseCheckException))
                    {
                        ModbusResponseCheckException objMRCException = (ModbusResponseCheckException)ex;
                        byteArrReceivedData = objMRCException.GetResponseFrame();
                        objModbusFutureResponse.SetState(enumResponseState.FAILED);
                        // Frames of two bytes or fewer are returned unchanged.
                        if (byteArrReceivedData != null && byteArrReceivedData.Length > 2)
                        {
                            byteArrReceivedData[1] = (byte)(byteArrReceivedData[1] + 0x0080);
                            byteArrReceivedData[2] = (byte)(objMRCException.GetExceptionCode());
                        }
                    }
                }
                finally
                {
                    // Runs after every attempt, so the stream is released again even after the
                    // explicit releases above; failures here are swallowed.
                    try
                    {
                        objConnectionInfo.ReleaseOutputStream();
                    }
                    catch
                    {

                    }
                }
                i++;
            }//while ends
         }
         catch (Exception ex)
         {
            // Exceptions thrown outside an attempt, such as from GetRetry or from logging in the
            // inner catch, end the retries. Whatever bytes were set so far are still returned.
            senderLogger.Error("@SendData, IpAddress: " + objConnectionInfo.IpAddress + ", DeviceAddress: " + objDalrodorModbusPDU.GetDeviceAddress() + ", Exception(OutsideWhile) : " + ex.ToString());
         }
         return byteArrReceivedData;
      }

      /// <summary>
      /// Builds the response from the raw bytes and stores it in the future; an empty or null reply
      /// marks the future FAILED instead. Parse errors are logged and also mark the future FAILED.
      /// </summary>
      internal void UpdateFutureResponse(FutureResponse objModbusFutureResponse, byte[] byteArrReceivedData)
      {
         // The PDU and connection come from the current-request field, not from parameters, so
         // this must run on the sender thread before the next TryTake replaces that field.
         DalrodorModbusPDU objDalrodorModbusPDU = objModbusRequestConnectionResponseInfo.GetDalrodorModbusPDU();
         ConnectionInfo objConnectionInfo = objModbusRequestConnectionResponseInfo.GetConnectionInfo();
         try
         {
            ModbusResponse objModbusResponse = null;
            if ((byteArrReceivedData == null) || (byteArrReceivedData.Length == 0))
            {
               senderLogger.Info("@UpdateFutureResponse, IpAddress: " + objConnectionInfo.IpAddress + ", DeviceAddress: " + objDalrodorModbusPDU.GetDeviceAddress() + ", Empty or null response");
               objModbusFutureResponse.SetState(enumResponseState.FAILED);
               return;
            }
            {
               senderLogger.Info("@UpdateFutureResponse, IpAddress: " + objConnectionInfo.IpAddress + ", DeviceAddress: " + objDalrodorModbusPDU.GetDeviceAddress() + ", byteArrReceivedData.Length=" + byteArrReceivedData.Length);
               objModbusResponse = ModbusResponse.GetInsance(objDalrodorModbusPDU, byteArrReceivedData, objConnectionInfo);
               // SetResponse runs only after parsing succeeds, so a failed parse leaves no partial
               // response in the future.
               objModbusFutureResponse.SetResponse(objModbusResponse);
            }
         }
         catch (Exception ex)
         {
            senderLogger.Info("@UpdateFutureResponse, IpAddress: " + objConnectionInfo.IpAddress + ", DeviceAddress: " + objDalrodorModbusPDU.GetDeviceAddress() + ", Exception : " + ex.ToString());
            objModbusFutureResponse.SetState(enumResponseState.FAILED);
         }
      }

      /// <summary>
      /// Plain int reads, while the sender thread keeps incrementing these counters.
      /// </summary>
      public int GetQueryTotalCounter()
      {
         return queryTotalCounter;
      }

      public int GetQueryPassCounter()
      {
         return queryPassCounter;
      }

      public int GetQueryFailCounter()
      {
         return queryFailCounter;
      }
   }
}
