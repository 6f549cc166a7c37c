/*
 * One saved selection: its own row id and the checked node's id.
 */
namespace WebApplication1.Models
{
    public partial class SaveNodes
    {
        public int ID { get; set; }
        public int NodeID { get; set; }
    
        public virtual Trees Trees { get; set; }
    }
}
