/*
 * Minimal store with a name and an Id that subclasses can override.
 */
namespace Models.App
{
    public class Store
    {
        public virtual int Id { get; set; }
        public string Name { get; set; } = null!;
    }
    

}
