/*
 * Runs a background thread that takes queued requests one at a time, sends each over the
 * connection's stream with retries, and fills the request's FutureResponse from the reply.
 * CreateSender picks a subclass by communication type, and subclasses supply the wire format
 * through CreateBytes, WriteData and ReadData. For each item ThreadRunFunction builds the bytes,
 * calls SendData, then calls UpdateFutureResponse. UpdateFutureResponse reads the current item
 * from a field the thread sets, so both must run on that thread in that order. The pass, fail and
 * total counters count send attempts, not requests.
 */
using log4net;
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using com.dalrodor.comm;
using com.dalrodor.modbus;
using com.dalrodor.util;

namespace com.dalrodor.nonmodbus
{
    internal abstract class NonModbusSender
    {
        private static readonly ILog senderLogger = LogManager.GetLogger("SenderLogger");
        private static readonly ILog queryResponseLogger = LogManager.GetLogger("QueryResponseLogger");
        /// <summary>
        /// Item being processed; ThreadRunFunction sets it, and UpdateFutureResponse and the loop's
        /// error path read it.
        /// </summary>
        private ModbusRequestConnectionResponseInfo objModbusRequestConnectionResponseInfo;
        private BlockingCollection<ModbusRequestConnectionResponseInfo> objRequestBlockingCollection;
        private Thread objThread;
        /// <summary>
        /// The counters advance once per send attempt, so one request tried three times adds three
        /// to the total.
        /// </summary>
        private int queryTotalCounter = 0;
        private int queryPassCounter = 0;
        private int queryFailCounter = 0;
        private bool bThreadRunning = true;

        internal NonModbusSender(BlockingCollection<ModbusRequestConnectionResponseInfo> objRequestBlockingCollection)
        {
            this.objRequestBlockingCollection = objRequestBlockingCollection;
        }

        internal static NonModbusSender CreateSender(enumCommunicationType objEnumCommunicationType, BlockingCollection<ModbusRequestConnectionResponseInfo> objRequestBlockingCollection,int iCharDelay,int iLineDelay)
        {
            NonModbusSender objSender = null;
            // Any other communication type returns null.
            if (objEnumCommunicationType == enumCommunicationType.TCPIP)
                objSender = new NonModbusTcpIpSender(objRequestBlockingCollection);
            else if (objEnumCommunicationType == enumCommunicationType.ASCII)
                objSender = new NonModbusAsciiSender(objRequestBlockingCollection, iCharDelay, iLineDelay);
            else if (objEnumCommunicationType == enumCommunicationType.RTU)
                objSender = new NonModbusRtuSender(objRequestBlockingCollection);
            else if (objEnumCommunicationType == enumCommunicationType.USB)
                objSender = new NonModbusUsbSender(objRequestBlockingCollection);
            else if (objEnumCommunicationType == enumCommunicationType.File)
                objSender = new NonModbusFileSender(objRequestBlockingCollection);
            return objSender;
        }

        internal void StartThread()
        {
            objThread = new Thread(new ThreadStart(ThreadRunFunction));
            objThread.Start();
        }

        internal void ShutdownThread()
        {
            bThreadRunning = false;
            // Interrupt wakes the thread from its blocking TryTake; the ThreadInterruptedException
            // is caught inside the loop, and the cleared flag then ends it. An interrupt during
            // the retry sleep is caught inside SendData instead, so that request carries on first.
            objThread.Interrupt();
        }

        internal void ThreadRunFunction()
        {
            ConnectionInfo objConnectionInfo = null;
            try
            {
                while (bThreadRunning)
                {
                    try
                    {
                        // Cleared first so a failure before an item arrives does not mark the
                        // previous request FAILED in the catch below.
                        objModbusRequestConnectionResponseInfo = null;
                        // Timeout -1 blocks until an item is queued.
                        bool bGotModbusRequestConnectionResponseInfo = objRequestBlockingCollection.TryTake(out objModbusRequestConnectionResponseInfo, -1);
                        senderLogger.Info("@ThreadRunFunction = RetrieveTime : " + DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss:fff"));
                        FutureResponse objModbusFutureResponse = objModbusRequestConnectionResponseInfo.GetModbusFutureResponse();
                        objConnectionInfo = objModbusRequestConnectionResponseInfo.GetConnectionInfo();
                        DalrodorModbusPDU objDalrodorModbusPDU = objModbusRequestConnectionResponseInfo.GetDalrodorModbusPDU();
                        byte[] byteArrCreateData = CreateBytes(objDalrodorModbusPDU);
                        // SendData moves the state on to OPEN for each attempt and to SUCCESSFULL
                        // on the first non-empty reply.
                        objModbusFutureResponse.SetState(enumResponseState.READYTOSEND);
                        byte[] byteArrReceivedData = null;
                        senderLogger.Info("@ThreadRunFunction = ReqData : " + ByteUtility.ByteArrayToString(byteArrCreateData));
                        // With no connection nothing is sent, and the IDEAL reset below throws
                        // NullReferenceException, so the catch marks the request FAILED.
                        if (objConnectionInfo != null)
                            byteArrReceivedData = SendData(objModbusFutureResponse, objConnectionInfo, byteArrCreateData);
                        if (byteArrReceivedData != null)
                            senderLogger.Info("@ThreadRunFunction = ResData : " + ByteUtility.ByteArrayToString(byteArrReceivedData));
                        else
                            senderLogger.Info("@ThreadRunFunction = ResData : null data");

                        objConnectionInfo.SetState(enumState.IDEAL);
                        // UpdateFutureResponse reads the request from the field set above, so it
                        // has to run before the next TryTake replaces it.
                        UpdateFutureResponse(objModbusFutureResponse, byteArrReceivedData);
                        objConnectionInfo.SetState(enumState.IDEAL);
                    }
                    catch (Exception objException)
                    {
                        senderLogger.Error("@ThreadRunFunction = Exception(InsideWhile) : " + objException.ToString());
                        if (objModbusRequestConnectionResponseInfo != null)
                        {
                            // Each reset sits in its own try, so a failure in the first does not
                            // stop the request being marked FAILED.
                            try { objModbusRequestConnectionResponseInfo.GetConnectionInfo()?.SetState(enumState.IDEAL); } catch { }
                            try { objModbusRequestConnectionResponseInfo.GetModbusFutureResponse()?.SetState(enumResponseState.FAILED); } catch { }
                        }
                    }
                }
            }
            catch (Exception objOutsideException)
            {
                senderLogger.Error("@ThreadRunFunction = Exception(OutsideWhile) : " + objOutsideException.ToString());
            }
            finally
            {
                // On exit only the connection of the last request taken is reset.
                if (objConnectionInfo != null)
                    objConnectionInfo.SetState(enumState.IDEAL);
            }
        }

        internal byte[] SendData(FutureResponse objModbusFutureResponse,
            ConnectionInfo objConnectionInfo,
            byte[] byteArrData)
        {
            byte[] byteArrReceivedData = null;
            int iRetryCount = 0;
            try
            {
                // The loop makes GetRetry() attempts: 3 gives attempts 0, 1 and 2, and 0 or less
                // sends nothing and returns null.
                while (!(iRetryCount > ((objConnectionInfo.GetRetry())-1)))
                {
                    try
                    {
                        Stream objOutputStream=objConnectionInfo.GetOutputStream();
                        // Locking the stream object serialises this write and read with other code
                        // that locks the same stream instance.
                        lock (objOutputStream)
                        {
                            if (objOutputStream != null)
                            {
                                // Every attempt after the first waits 500 ms before writing.
                                if (iRetryCount > 0)
                                {
                                    senderLogger.Info("@SendData = ReqData[Retry(" + iRetryCount + ")] : Thread sleep 0.5 sec");
                                    Thread.Sleep(500);
                                }
                                objModbusFutureResponse.SetState(enumResponseState.OPEN);
                                char cType = '-';
                                // The tag only marks query log lines: a TCP/IP request is 'O', or
                                // 'M' when byte 7 is 0x2B, the ReadEncapsulatedInterfaceTransport
                                // code, or 'C' when bytes 8 and 9 are 0E D7. A TCP/IP frame under
                                // ten bytes whose byte 7 is not 0x2B throws here before any write,
                                // using up the attempt.
                                if (objConnectionInfo.GetCommunicationType() == enumCommunicationType.TCPIP)
                                {
                                    cType = 'O';
                                    if(byteArrData[7]==0x2b)
                                        cType = 'M';
                                    else if (byteArrData[8] == 0x0e && byteArrData[9] == 0xd7)
                                        cType = 'C';
                                }
                                senderLogger.Info("@SendData = ReqData[Retry(" + iRetryCount + ")] : " + ByteUtility.ByteArrayToString(byteArrData));
                                queryResponseLogger.Info("@ThreadRunFunction = ReqData[Retry(" + iRetryCount + ")] : ," + cType + "," + ByteUtility.ByteArrayToString(byteArrData));
                                queryTotalCounter++;
                                WriteData(objOutputStream, byteArrData);
                                byteArrReceivedData = ReadData(objOutputStream);
                                if (byteArrReceivedData != null)
                                {
                                    queryResponseLogger.Info("@ThreadRunFunction = ResData[Retry(" + iRetryCount + ")] : ," + cType + "," + ByteUtility.ByteArrayToString(byteArrReceivedData));
                                    senderLogger.Info("@SendData = ResData[Retry(" + iRetryCount + ")] : " + ByteUtility.ByteArrayToString(byteArrReceivedData));
                                }
                                else
                                {
                                    queryResponseLogger.Info("@ThreadRunFunction = ResData[Retry(" + iRetryCount + ")] : ," + cType + ",null");
                                    senderLogger.Info("@SendData = ResData[Retry(" + iRetryCount + ")] : null");
                                }
                                // A non-null, non-empty reply ends the retries; an empty or null
                                // one counts as a failed attempt and the loop tries again.
                                if (byteArrReceivedData != null && byteArrReceivedData.Length > 0)
                                {
                                    queryPassCounter++;
                                    // The stream is released once per attempt: here before the
                                    // break, below after a failed read, or in the catch.
                                    objConnectionInfo.ReleaseOutputStream();
                                    objModbusFutureResponse.SetState(enumResponseState.SUCCESSFULL);
                                    break;
                                }
                                else
                                {
                                    queryFailCounter++;
                                }
                                objConnectionInfo.ReleaseOutputStream();
                            }
                        }
                    }
                    catch (Exception objInsideWhileException)
                    {
                        senderLogger.Error("@SendData = Exception(InsideWhile) : " + objInsideWhileException.ToString());
                        objConnectionInfo.ReleaseOutputStream();
                        // Only the exact ModbusResponseCheckException type is handled this way;
                        // any other exception just uses up the attempt.
                        if (objInsideWhileException.GetType() == typeof(ModbusResponseCheckException))
                        {
                            ModbusResponseCheckException objModbusResponseCheckException = (ModbusResponseCheckException)objInsideWhileException;
                            byteArrReceivedData = objModbusResponseCheckException.GetResponseFrame();
                            objModbusFutureResponse.SetState(enumResponseState.FAILED);
                            // The frame is rewritten as an exception reply: function 0x03 becomes
                            // 0x83 and byte 2 takes the exception code. This needs at least three
                            // bytes, and the loop still runs its remaining attempts, which can
                            // replace the frame.
                            byteArrReceivedData[1] = (byte)(byteArrReceivedData[1] + 0x80);
                            byteArrReceivedData[2] = (byte)objModbusResponseCheckException.GetExceptionCode();
                        }
                    }
                    iRetryCount++;
                }
            }
            catch (Exception objOutsideWhileException)
            {
                senderLogger.Error("@SendData = Exception(OutsideWhile) : " + objOutsideWhileException.ToString());
            }
            // Returns whatever the last attempt that got a reply or a check exception left, or
            // null when none did.
            return byteArrReceivedData;
        }

        internal abstract byte[] CreateBytes(DalrodorModbusPDU objDalrodorModbusPDU);


        internal abstract byte[] ReadData(Stream objOutputStream);

        internal abstract void WriteData(Stream objOutputStream, byte[] byteArrData);

        internal abstract ushort GetTransactionIdentifier();

        internal void UpdateFutureResponse(FutureResponse objModbusFutureResponse, byte[] byteArrReceivedData)
        {
            // The PDU and connection come from the current-item field, not from the arguments.
            DalrodorModbusPDU objDalrodorModbusPDU = objModbusRequestConnectionResponseInfo.GetDalrodorModbusPDU();
            ConnectionInfo objConnectionInfo = objModbusRequestConnectionResponseInfo.GetConnectionInfo();
            try
            {
                Response objResponse = null;
                // Every branch builds a Response with GetInsance, even from null or empty data.
                // Those two cases also end FAILED after SetResponse; for a non-empty reply the
                // state is left as SendData and SetResponse set it.
                if (byteArrReceivedData != null)
                {
                    if (byteArrReceivedData.Length>0)
                    {
                        senderLogger.Info("@UpdateFutureResponse = byteArrReceivedData.Length>0");
                        objResponse = Response.GetInsance(objDalrodorModbusPDU, byteArrReceivedData, objConnectionInfo);
                        objModbusFutureResponse.SetResponse(objResponse);
                    }
                    else
                    {
                        senderLogger.Info("@UpdateFutureResponse = byteArrReceivedData.Length<=0");
                        objResponse = Response.GetInsance(objDalrodorModbusPDU, byteArrReceivedData, objConnectionInfo);
                        objModbusFutureResponse.SetResponse(objResponse);
                        objModbusFutureResponse.SetState(enumResponseState.FAILED);
                    }
                }
                else
                {
                    senderLogger.Info("@UpdateFutureResponse = byteArrReceivedData is null");
                    objResponse = Response.GetInsance(objDalrodorModbusPDU, byteArrReceivedData, objConnectionInfo);
                    objModbusFutureResponse.SetResponse(objResponse);
                    objModbusFutureResponse.SetState(enumResponseState.FAILED);
                }
            }
            catch (Exception objUpdateFutureResponseException)
            {
                // An exception here is logged at Info level and ends the request FAILED.
                senderLogger.Info("@UpdateFutureResponse = Exception : " + objUpdateFutureResponseException.ToString());
                objModbusFutureResponse.SetState(enumResponseState.FAILED);
            }
        }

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
