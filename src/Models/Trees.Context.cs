/*
 * Entity Framework context over the SaveNodes and Trees sets, using the connection string named
 * TreeEntities.
 */
namespace WebApplication1.Models
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Core.Objects;
    
    public partial class TreeEntities : DbContext
    {
        public TreeEntities()
            : base("name=TreeEntities")
        {

        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Throws if Entity Framework tries to build the model from these classes, so the
            // mapping must come from the connection string's model metadata.
            throw new UnintentionalCodeFirstException();
        }
    
        public virtual DbSet<SaveNodes> SaveNodes { get; set; }
        public virtual DbSet<Trees> Trees { get; set; }
    }
}
