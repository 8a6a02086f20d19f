/*
 * Describes an SKU item: codes and names, status and type, costing and purchase history, reorder
 * and packing rules, QC settings, unit names, dimensions and allowed store locations. The
 * constructor gives starting values to the status, type, availability, weight and conversion
 * enums, to the cost, rate, VAT and tolerance figures and to LengthRange. A new Sku is therefore
 * Active and NonInventory until changed. SKUStoreLocationIDs creates its list on first read, so
 * reading it never yields null. Every other member is a plain property with no checks or derived
 * values.
 */
using ZalleDor.Components;
using System;
using System.Collections.Generic;

namespace ZalleDor.Models
{
    public class Sku
    {
        /// <summary>
        /// LastPurchaseDate cannot hold null, so it gets DateTime.MinValue. Each
        /// Convert.ToDecimal(0) is just 0m, the same as the decimal default.
        /// </summary>
        public Sku()
        {
            // Writes the backing field directly instead of going through Status; the result is the
            // same because that setter only stores the value.
            this._status = StatusEnum.Active;
            this.ItemType = ItemTypeEnum.NonInventory;
            this.LastPurchaseDate = DateTime.MinValue;
            this.CurrentMarketRate = Convert.ToDecimal(0);
            this.AverageCost = Convert.ToDecimal(0);
            this.LastPurchasePrice = Convert.ToDecimal(0);

            this.Availability = AvailabilityEnum.Local;
            this.WeightFor = WeightForEnum.None;
            this.ConversionBetween = ConversionBetweenEnum.None;
            this.VAT = Convert.ToDecimal(0);
            this.Tolerance = 0;
            this.LengthRange = string.Empty;
        }

        public long PKID { get; set; }

        /// <summary>
        /// Not set by the constructor, so a new Sku starts with IsNew false.
        /// </summary>
        public bool IsNew { get; set; }

        public long BaseMeasuringUnitID { get; set; }

        public string ItemCode { get; set; }

        public string ItemName { get; set; }

        /// <summary>
        /// This backing field, like those for Availability, WeightFor and ConversionBetween, adds
        /// no logic; each behaves like an auto-property.
        /// </summary>
        private StatusEnum _status;
        public StatusEnum Status
        {
            get { return _status; }
            set { _status = value; }
        }

        public int SequenceID { get; set; }

        public long HierarchyNodeID { get; set; }

        public string HierarchyNodeName { get; set; }

        public ItemTypeEnum ItemType { get; set; }

        public bool HasIndividualIDFlag { get; set; }

        public bool IsCombinationProduct { get; set; }

        public string Specification { get; set; }

        public decimal AverageCost { get; set; }

        public DateTime LastPurchaseDate { get; set; }

        public decimal LastPurchasePrice { get; set; }

        public long LastSupplier { get; set; }

        public decimal CurrentMarketRate { get; set; }

        public decimal ReorderLevel { get; set; }

        public int LeadTime { get; set; }

        public bool IsBatchActive { get; set; }

        public bool IsFreeItem { get; set; }

        public int MinOrderQuantity { get; set; }

        public long PackingUnitID { get; set; }

        /// <summary>
        /// QtyPerPack, WeightPerUnit and ConversionFactor are stored only, and no unit conversion
        /// happens in this class.
        /// </summary>
        public int QtyPerPack { get; set; }

        public decimal WeightPerUnit { get; set; }

        public string UnitDefinition { get; set; }

        public decimal ConversionFactor { get; set; }

        public string HSCode { get; set; }

        public string BarCode { get; set; }

        public decimal Tolerance { get; set; }

        public string LengthRange { get; set; }

        /// <summary>
        /// Live SKU Stock Qty from Serial for Consumption Location
        /// </summary>
        public decimal StockQty { get; set; }

        #region Unused Properties
        public string Rating { get; set; }

        public int FreeServiceInMonths { get; set; }

        public int SparePartsInMonths { get; set; }

        public int SpecialComponentInMonths { get; set; }

        public bool IsApproved { get; set; }
        #endregion

        #region Additional Properties

        private AvailabilityEnum _availability;
        public AvailabilityEnum Availability
        {
            get { return _availability; }
            set { _availability = value; }
        }

        private WeightForEnum _weightFor;
        public WeightForEnum WeightFor
        {
            get { return _weightFor; }
            set { _weightFor = value; }
        }

        private ConversionBetweenEnum _conversionBetween;
        public ConversionBetweenEnum ConversionBetween
        {
            get { return _conversionBetween; }
            set { _conversionBetween = value; }
        }

        public int QtyPerShippingPack { get; set; }

        public int ReorderLevelPeriod { get; set; }

        public int MaxAllowableStock { get; set; }

        public DateTime? DateofMarketRate { get; set; }

        public bool QCRequired { get; set; }

        public long QCTypeID { get; set; }

        public long QCParameterSettingsID { get; set; }

        public long QCGroupID { get; set; }

        public decimal VAT { get; set; }

        public decimal Price { get; set; }

        public int EconomicOrderQuantity { get; set; }

        public string SecondMeasuringUnitName { get; set; }

        public string BaseMeasuringUnitName { get; set; }

        public string UnitName { get; set; }

        public string WeightDefineUnitName { get; set; }

        /// <summary>
        /// Used for Item create/edit and stock in WIP
        /// </summary>
        public string InventoryTypeName { get; set; }

        /// <summary>
        /// Length and width come in plain, max and average forms, plus minimum reusable sizes. None
        /// is derived from another, and Formula is a plain string that nothing here evaluates.
        /// </summary>
        public decimal Length { get; set; }

        public decimal MaxLength { get; set; }

        public decimal AvgLength { get; set; }

        public decimal Width { get; set; }

        public decimal MaxWidth { get; set; }

        public decimal AvgWidth { get; set; }

        public string Formula { get; set; }

        public decimal MinReusableLength { get; set; }

        public decimal MinReusableWidth { get; set; }

        /// <summary>
        /// True represent BOM exists
        /// </summary>
        public bool BOMExists { get; set; }

        /// <summary>
        /// System making this flag true/false when selecting SKU from autocomplete
        /// </summary>
        public bool IsStockExist { get; set; }

        /// <summary>
        /// The getter creates an empty List&lt;long&gt; when the field is null and then returns
        /// that same instance, so callers can Add to it directly. Setting null is allowed, and the
        /// next read swaps in a fresh empty list. Setting a list makes later edits through this
        /// property change that very list.
        /// </summary>
        private List<long> _storeLocationIDs;
        public List<long> SKUStoreLocationIDs
        {
            get
            {
                if (_storeLocationIDs == null)
                {
                    _storeLocationIDs = new List<long>();
                }
                return _storeLocationIDs;
            }
            set
            {
                _storeLocationIDs = value;
            }
        }
        #endregion
    }
}
