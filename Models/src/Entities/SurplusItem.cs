namespace Models.Entities
{
    /// <summary>
    /// Named quantity entry; property names are lowercase as they appear on the wire.
    /// </summary>
    public class SurplusItem
    {
        public string name { get; set; } = null!;
        public float quantity { get; set; }

    }
}
