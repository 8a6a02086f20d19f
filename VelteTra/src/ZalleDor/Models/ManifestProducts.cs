/*
 * Describes one product line of a delivery order: quantities, SKU, unit, free-item and barcode
 * flags, and the challan serials. BarCodeSerialLength derives the expected serial length from
 * QRCodeFormat. ReceivedQuantity and RemainingQuantity are nullable and are not computed from
 * ReqQty.
 */
using System;
using System.Collections.ObjectModel;
using ZalleDor.Components;

namespace ZalleDor.Models
{
    public class ManifestProducts
    {
        public decimal? ChallanQuantity { get; set; }
        public long DeliveryOrderID { get; set; }
        public string SkuCode { get; set; }
        public string SKUName { get; set; }
        public long SKUID { get; set; }
        public bool IsBarCode { get; set; }
        public string UnitName { get; set; }
        public long ReqQty { get; set; }
        public bool IsFreeItem { get; set; }
        public string QRCodeFormat { get; set; }
        /// <summary>
        /// QRCodeFormat is split on commas. Its last entry is a 1-based position, and the entry at
        /// that position is the length. For "4,12,2", the last entry 2 picks formats[1], which is
        /// "12", so the result is 12. The value is recomputed on every read.
        /// </summary>
        public int BarCodeSerialLength
        {
            get
            {
                var serialLength = 0;
                // A null QRCodeFormat, or one of 0 or 1 characters, yields 0.
                if (QRCodeFormat?.Length > 1)
                {
                    var formats = QRCodeFormat.Split(new[] { ',' });
                    try
                    {
                        // A position of 0 or past the end, or an empty or non-numeric entry, falls
                        // to the catch and yields 0.
                        serialLength = Convert.ToInt32(formats[Convert.ToInt32(formats[formats.Length - 1]) - 1]);
                    }
                    catch (Exception ex) when (ex is IndexOutOfRangeException || ex is FormatException || ex is OverflowException)
                    {
                        serialLength = 0;
                    }
                }
                return serialLength;
            }
        }

        public long? ReceivedQuantity { get; set; }
        public long? RemainingQuantity { get; set; }

        /// <summary>
        /// ChallanSerials has no initializer and stays null until assigned.
        /// </summary>
        public ObservableCollection<SalesChallanItemSerial> ChallanSerials { get; set; }

    }
}
