/*
 * Keeps one process-wide request queue and one sender that drains it. GetInstance creates and
 * starts the sender, and Submit wraps a PDU and connection in a FutureResponse and puts the bundle
 * on the queue. FlushInstance stops the sender, empties the queue and lets GetInstance build a new
 * sender. Submit throws until GetInstance has succeeded. FlushInstance does not replace the queue
 * object, so later requests go onto the same queue.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;

using com.dalrodor.comm;
using log4net;

namespace com.dalrodor.modbus
{
    public class ModbusTransportService
    {
        private static ILog modbusTransportServiceLogger = LogManager.GetLogger("ModbusTransportServiceLogger");
        /// <summary>
        /// Built eagerly when the type loads. The bIsObjectCreated flag, not this reference, tells
        /// whether a sender is running.
        /// </summary>
        private static ModbusTransportService objModbusTransportService = new ModbusTransportService();
        private static bool bIsObjectCreated = false;
        private static readonly object _instanceLock = new object();

        BlockingCollection<ModbusRequestConnectionResponseInfo> objRequestBlockingCollection = new BlockingCollection<ModbusRequestConnectionResponseInfo>();
        IList<ModbusSender> objListSender = new List<ModbusSender>();

        /// <summary>
        /// Reserves slot 0 with null so GetInstance can assign the sender by index instead of
        /// adding it.
        /// </summary>
        private ModbusTransportService()
        {
            ModbusSender objModbusSender = null;
            objListSender.Add(objModbusSender);
        }

        /// <summary>
        /// make accessable to add request from external block, which is ThreadPutRequestOnCollection doing here.
        /// </summary>
        /// <param name="objDalrodorModbusPDU"></param>
        /// <param name="objConnectionInfo"></param>
        internal static FutureResponse Submit(DalrodorModbusPDU objDalrodorModbusPDU, ConnectionInfo objConnectionInfo)
        {
            if (!bIsObjectCreated)
            {
                throw new Exception("ModbusTransportService is not initialized.");
            }
            modbusTransportServiceLogger.Info("@Submit, Enter, IpAddress: " + objConnectionInfo.IpAddress);
            FutureResponse objFutureResponse = FutureResponse.Create(objDalrodorModbusPDU, objConnectionInfo);
            ModbusRequestConnectionResponseInfo objModbusRequestConnectionResponseInfo = new ModbusRequestConnectionResponseInfo();
            objModbusRequestConnectionResponseInfo.SetDalrodorModbusPDU(objDalrodorModbusPDU);
            objModbusRequestConnectionResponseInfo.SetModbusFutureResponse(objFutureResponse);

            objModbusRequestConnectionResponseInfo.SetConnectionInfo(objConnectionInfo);

            // Waits up to 5000 ms to add. A false result becomes an exception, so callers get
            // either a FutureResponse or a throw.
            bool enqueued = objModbusTransportService.objRequestBlockingCollection.TryAdd(objModbusRequestConnectionResponseInfo, 5000);
            if (!enqueued)
            {
                throw new Exception("Failed to enqueue modbus request.");
            }
            modbusTransportServiceLogger.Info("@Submit, Exit, After TryAdd, IpAddress: " + objConnectionInfo.IpAddress);
            return objFutureResponse;
        }



        /// <summary>
        /// get instance of ModbusTransportServiceInstance
        /// </summary>
        /// <param name="objEnumCommunicationType"></param>
        /// <returns></returns>
        public static ModbusTransportService GetInstance(enumCommunicationType objEnumCommunicationType, int iCharDelay, int iLineDelay)
        {
            lock(ModbusTransportService._instanceLock)
            {
                if (bIsObjectCreated)
                {
                    modbusTransportServiceLogger.Info("@GetInstance, Instance already created.");
                    return objModbusTransportService;
                }

                // Runs under the lock so concurrent first calls create only one sender. The
                // communication type and delays take effect only on the first successful call;
                // later calls return the existing instance and ignore their arguments.
                ModbusSender objModbusSender = ModbusSender.CreateSender(objEnumCommunicationType, objModbusTransportService.objRequestBlockingCollection, iCharDelay, iLineDelay);
                objModbusTransportService.objListSender[0] = objModbusSender;

                if (objModbusTransportService.objListSender[0] == null)
                {
                    throw new Exception("Sender creation failed.");
                }

                objModbusTransportService.objListSender[0].StartThread();
                // Set only once the sender runs, so a failed creation is tried again on the next call.
                bIsObjectCreated = true;

                modbusTransportServiceLogger.Info("@GetInstance, Instance created.");
                return objModbusTransportService;
            }
        }

        public void FlushInstance()
        {

            // Stops each sender, skipping the null slot left when GetInstance never ran or failed.
            foreach (var sender in objListSender)
            {
                sender?.ShutdownThread();
                modbusTransportServiceLogger.Info("@FlushInstance, Sender thread shutdown.");
            }

            ModbusRequestConnectionResponseInfo objItem;
            // Drained requests are dropped without a response being set, so a caller waiting on
            // their FutureResponse waits until its timeout runs out.
            while (objRequestBlockingCollection.TryTake(out objItem))
            {
                // Take an item from the collection until its empty
            }

            // The list is emptied under the lock that GetInstance fills slot 0 under, so a
            // device opened on another thread meanwhile never finds it empty.
            lock (_instanceLock)
            {
                bIsObjectCreated = false;

                objListSender.Clear();
                // Restores the null placeholder so slot 0 exists for the next GetInstance.
                objListSender.Add(null);
            }
        }
    }
}
