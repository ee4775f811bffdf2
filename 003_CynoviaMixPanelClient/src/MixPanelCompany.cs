/*
 * Unchanging company identity. EventMessage sends CompanyId as both "$group_id" and "Company ID",
 * and sends CompanyName as "Company Name".
 */
namespace Cynovia.MixPanel.Client
{
    public class MixPanelCompany
    {
        public string CompanyId { get; }
        public string CompanyName { get; }

        public MixPanelCompany(string companyId, string companyName)
        {
            CompanyId = companyId;
            CompanyName = companyName;
        }
    }
}
