/*
 * View model for one rendered tree node, holding its nested children, its link to a parent and
 * whether it was checked.
 */
using System.Collections.Generic;

namespace WebApplication1.Models.ViewModel
{
    public class Treelist
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public int ParentId { get; set; }

        /// <summary>
        /// Index sets this to -1 for every node.
        /// </summary>
        public int ExtraID { get; set; }

        public List<Treelist> TreeListItm { get; set; }

        public bool HasChildren { get; set; }

        public bool Checked { get; set; }

        public string imageUrl { get; set; }
    }
}
