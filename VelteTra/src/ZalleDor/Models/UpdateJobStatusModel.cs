using ZalleDor.Components;
using System;

namespace ZalleDor.Models
{
    /// <summary>
    /// One job status change or assignment entry, with who it was assigned to, location, collector
    /// details and payment amounts.
    /// </summary>
    public class UpdateJobStatusModel
    {
        /// <summary>
        /// Fill this with JobD for assing instead of typical updating
        /// </summary>
        public long PKID { get; set; }

        public string JobIDs { get; set; }

        /// <summary>
        /// Fill this with JobD for assing instead of typical updating
        /// </summary>
        public long? JobID { get; set; }

        public JobTypeEnum JobType { get; set; }

        public SlotTypeEnum SLot { get; set; }

        /// <summary>
        /// Both are nullable, so an entry can carry a target field force, a source field force, or
        /// neither.
        /// </summary>
        public long? AssignedFFID { get; set; }
        public long? AssignedFromFFID { get; set; }


        public DateTime? AssignedTime { get; set; }

        public EnumJobAssignmentStatus AssignmentStatus { get; set; }

        public long? CustomerRemarksID { get; set; }

        public string Remarks { get; set; }

        public EnumConsignmentItemStatus? ConsignmentItemStatus { get; set; }

        public string CollectorName { get; set; }
        public string CollectorPhone { get; set; }
        public string CollectorAddress { get; set; }

        public decimal PaymentAmount { get; set; }

        /// <summary>
        /// In case of 'Assigned_Started' status, set this to PKID of this journal entry. In other wards, set this to ID of the FF who started the job and generated this entry
        /// </summary>
        public long? DeliveredBy { get; set; }

        public decimal? Latitude { get; set; }

        public decimal? Longitude { get; set; }

        public string Location { get; set; }

        public long? CategoryID { get; set; }

        public decimal? CollectableAmount { get; set; }

        /// <summary>
        /// Special Instruction for Job Assignment
        /// </summary>
        public string SpecialInstruction { get; set; }

        /// <summary>
        /// Temporal purpose
        /// </summary>
        public int IsJobChanged { get; set; }

        public string NewDOA { get; set; }
        public string OldDOA { get; set; }
        public string QrCode { get; set; }

        public string InstallerRemarks { get; set; }

        /// <summary>
        /// IsSent is an int flag. SentDate is not nullable and holds DateTime.MinValue until a send
        /// time is set.
        /// </summary>
        public int IsSent { get; set; }

        public DateTime SentDate { get; set; }
    }
}
