/*
 * Describes a menu entry with English and Bangla names, a target Uri, a group, a color and an
 * icon. IconString has no setter and calls ToIcon on Icon at each read, so it always follows the
 * current Icon.
 */
using System;
using ZalleDor.Components;

namespace ZalleDor.Models
{
    public class MenuItem
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string BanglaName { get; set; }
        public string Uri { get; set; }
        public IconEnum Icon { get; set; }
        public string IconString
        {
            get { return Icon.ToIcon(); }
        }
        public string IconColor { get; set; }
        public string Group { get; set; }
    }
}
