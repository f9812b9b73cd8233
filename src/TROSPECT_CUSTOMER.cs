namespace Obsalin.SyviTia
{
    /// <summary>A prospect row of the store.</summary>
    public class TROSPECT_CUSTOMER : TROSPECTCustomer
    {
        /// <summary>1: in the store, 2: written to the store file.</summary>
        public int Progres { get; set; }
    }
}
