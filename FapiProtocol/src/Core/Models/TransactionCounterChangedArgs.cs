namespace FapiProtocol.Core.Models
{
    /// <summary>
    /// Immutable event payload; the counter value is fixed at construction.
    /// </summary>
    public class TransactionCounterChangedArgs
    {
        public int TransactionCounter { get; }

        public TransactionCounterChangedArgs(int transactionCounter)
        {
            TransactionCounter = transactionCounter;
        }
    }
}
