/*
 * A stored tree node with its parent id, its name and the saved selections that refer to it.
 */
namespace WebApplication1.Models
{
    using System.Collections.Generic;
    
    public partial class Trees
    {
        public Trees()
        {
            // Starts the selections collection empty rather than null.
            this.SaveNodes = new HashSet<SaveNodes>();
        }
    
        public int Id { get; set; }
        public int Parent { get; set; }
        public string Name { get; set; }
    
        public virtual ICollection<SaveNodes> SaveNodes { get; set; }
    }
}
