/*
 * Common record fields: a long key, creator and creation time, plus nullable modifier stamps.
 */
using System;

namespace ZalleDor.Models
{
    public class Base
    {
        public long PKID { get; set; }

        public long CreatedBy { get; set; }

        public DateTime CreatedDate { get; set; }

        public long? ModifiedBy { get; set; }

        public DateTime? ModifiedDate { get; set; }
    }
}
