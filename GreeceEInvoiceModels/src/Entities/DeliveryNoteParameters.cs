/*
 * Groups eight string values for a delivery note, all starting null; six share names with
 * InvoiceParameters properties, but FirmTag and ShowPicture do not.
 */
namespace GreeceEInvoice.Models.Entities
{
    public class DeliveryNoteParameters
    {
        public string DodaciListID { get; set; }
        public string Byuser { get; set; }
        public string OwnerTag { get; set; }
        public string FirmTag { get; set; }
        public string FileID { get; set; }
        public string PokladnaNickName { get; set; }
        public string PrintDate { get; set; }
        public string ShowPicture { get; set; }
    }
}
