/*
 * One menu entry: id, title, icon, and a Type object for its target.
 */
using System;

namespace torsaTro.Models
{
    class MasterPageItem
    {
        public int id { get; set; }
        public string Title { get; set; }
        public string Icon { get; set; }
        public Type TargetType { get; set; }
    }
}
