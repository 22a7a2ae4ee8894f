namespace TalviVel.UI.Shared.Business.Browsing
{
    /// <summary>
    /// A safeset catalog could not be browsed.
    /// </summary>
    public class CatalogBrowsingBusinessException : BusinessException<CatalogBrowsingBusinessException.ReasonType>
    {
        public enum ReasonType
        {
            FailedToLoadCatalog,
            TransactionLogExpired
        }

        public CatalogBrowsingBusinessException(ReasonType reason)
            : base(reason)
        {
        }
    }
}
