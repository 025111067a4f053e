/*
 * Plain data holder for a company branch: number, name, contact details and a SendDocuments flag.
 */
namespace Solletia.OBERON.Shared.Common.Company
{
    public class Branch
    {
        public string Number { get; set; }
        public string BranchName { get; set; }
        public bool SendDocuments { get; set; }

        public string PhoneNo { get; set; }
        public string Email { get; set; }
    }
}
