/*
 * Repository for payments, using the Payment section and api "Payment". AddPayment skips the
 * context and calls NorvetixProvider.CreatePayment, which posts to Constants.PaymentsUrl directly.
 */
using LanriZo.Data.Contracts;
using LanriZo.Domain;
using LanriZo.Plumbing;
using System;
using System.Threading.Tasks;

namespace LanriZo.Data
{
    /// <summary>
    /// Payer Repository
    /// </summary>
  public  class PaymentRepository : RepositoryBase<PaymentRequest>  
    {

        public PaymentRepository(INLContext context) : base(context, ConstantType.Payment)
        {
            api = "Payment";
        }

        public async Task<string> AddPayment(PaymentRequest item)
        {
            return await NorvetixProvider.Instance.CreatePayment(item);   
        }


    }
}
