// Stand-in for FTDI's D2XX driver and the EllaRen board behind it: no such device exists here.
// BagliCihazlar lists the attached devices; Kart plays the board, answering each written command.
using System;
using System.Collections.Generic;

namespace EllaRen.SeriPort
{
    public class FTDI
    {
        public enum FT_STATUS
        {
            FT_OK,
            FT_DEVICE_NOT_FOUND,
            FT_DEVICE_NOT_OPENED
        }

        public enum FT_DEVICE
        {
            FT_DEVICE_232R
        }

        public class FT_DEVICE_INFO_NODE
        {
            public uint ID;
            public FT_DEVICE Type;
            public string SerialNumber;
        }

        public static List<FT_DEVICE_INFO_NODE> BagliCihazlar = new List<FT_DEVICE_INFO_NODE>();
        public static Func<string, string> Kart;

        private string _okunacak = "";

        public bool IsOpen { get; private set; }

        public FtdiResult GetNumberOfDevices(ref uint numberOfDevices)
        {
            numberOfDevices = (uint)BagliCihazlar.Count;
            return Sonuc(true);
        }

        public FtdiResult GetDeviceList(FT_DEVICE_INFO_NODE[] devices)
        {
            for (var i = 0; i < devices.Length && i < BagliCihazlar.Count; i++) devices[i] = BagliCihazlar[i];
            return Sonuc(true);
        }

        public FtdiResult OpenBySerialNumber(string serialNumber)
        {
            IsOpen = BagliCihazlar.Exists(cihaz => cihaz.SerialNumber == serialNumber);
            return IsOpen ? Sonuc(true) : new FtdiResult { FtStatus = FT_STATUS.FT_DEVICE_NOT_FOUND, Message = "Device Not Found", IsSuccess = false };
        }

        /// <summary>
        /// The rate is ignored here, and only whether a device is open counts; the D2XX driver sets
        /// the device's baud rate.
        /// </summary>
        public FtdiResult SetBaudRate(uint baudRate)
        {
            return Sonuc(IsOpen);
        }

        /// <summary>
        /// Both timeouts are ignored here; D2XX applies them to reads and writes.
        /// </summary>
        public FtdiResult SetTimeouts(uint readTimeout, uint writeTimeout)
        {
            return Sonuc(IsOpen);
        }

        public FtdiResult Write(string data, int length, ref uint numberOfBytesWritten)
        {
            numberOfBytesWritten = 0;
            if (!IsOpen) return Sonuc(false);
            numberOfBytesWritten = (uint)length;
            var cevap = Kart == null ? null : Kart(data.Substring(0, length));
            if (cevap != null) _okunacak += cevap;
            return Sonuc(true);
        }

        public FtdiResult GetRxBytesAvailable(ref uint numberOfBytesAvailable)
        {
            numberOfBytesAvailable = IsOpen ? (uint)_okunacak.Length : 0;
            return Sonuc(IsOpen);
        }

        public FtdiResult Read(out string data, uint numberOfBytesToRead, ref uint numberOfBytesRead)
        {
            var adet = IsOpen ? Math.Min((int)numberOfBytesToRead, _okunacak.Length) : 0;
            data = _okunacak.Substring(0, adet);
            _okunacak = _okunacak.Substring(adet);
            numberOfBytesRead = (uint)adet;
            return Sonuc(IsOpen);
        }

        private static FtdiResult Sonuc(bool basarili)
        {
            return basarili
                ? new FtdiResult { FtStatus = FT_STATUS.FT_OK, Message = "Success", IsSuccess = true }
                : new FtdiResult { FtStatus = FT_STATUS.FT_DEVICE_NOT_OPENED, Message = "Device Not Opened", IsSuccess = false };
        }
    }
}
