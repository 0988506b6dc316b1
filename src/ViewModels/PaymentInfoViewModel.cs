/*
 * Holds one payment plan's display data together with the card and billing details entered for it.
 * Pickers feed the expiry fields through setPikerData and the state through setState. Validate
 * checks the form field by field, and Save converts the view model to a payment model, sends it to
 * PaymentRepository and reports the sale to analytics. The properties are plain auto-properties,
 * so a bound view sees new values only when something raises PropertyChanged for them.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using LanriZo.Domain;
using LanriZo.Plumbing;
using LanriZo.Plumbing.Translation;
using LanriZo.Data;
using LanriZo.ViewModels.Contracts;
using Xamarin.Forms;

namespace LanriZo.ViewModels
{
    public class PaymentInfoViewModel :DetailsViewModelBase ,IPaymentInfoViewModel , IDataValidation
    {
      

        public string Title
        {
            get;
            set;
        }


        public string Id
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        public string Price
        {
            get;
            set;
        }


        public string Financing
        {
            get;
            set;
        }

        public bool MostPopular
        {
            get;
            set;
        }


        public string PriceName
        {
            get;
            set;
        }

        public string NormalPrice
        {
            get;
            set;
        }

        public string IdPlanType
        {
            get;
            set;
        }

        public bool yearly
        {
            get;
            set;
        }

        public bool monthly
        {
            get;
            set;
        }
        
        public bool Trial
        {
            get;
            set;
        }
        public bool ControlVisible { get; set; } = true;

        public string CardNumber
        {
            get;
            set;
        }

        public string CardHolder
        {
            get;
            set;
        }

        public string ExpirationMonth
        {
            get;
            set;
        }
        public string ExpirationYear
        {
            get;
            set;
        }

        public string CVV
        {
            get;
            set;
        }


        public string Address
        {
            get;
            set;
        }

        public string City
        {
            get;
            set;
        }

        public string State
        {
            get;
            set;
        }

        public string ZipCode
        {
            get;
            set;
        }

        public IContactViewModel currentContact
        {
            get;
            set;
        }


        /// <summary>
        /// Resolves PaymentRepository from the container on each call and tags the model with the
        /// client's UserId. An empty code from AddPayment counts as failure, and the sale is
        /// tracked only after a code comes back.
        /// </summary>
        public async  Task<bool> Save(ClientInfo client)
	    {
		    var paymentRepository = Initializer.Instance.Container.Resolve<PaymentRepository>();
            var model =this.ViewModelToModel();
            model.UserId = client.UserId;
            var code = await  paymentRepository.AddPayment(model);
            if (code == string.Empty)
            {
                return false;
            }

            AnalyticTracker.TrackingSales(client, AuthenticationProvider.Instance.Profile, Name, Price);
            return true;
	    }

        public override string ToString()
        {
            return Title;
        }

        public Plan getSelectedPlan()
        {
           return this.PaymentInfoToPlan();
        }

        /// <summary>
        /// Checks card number, expiry, CVV, cardholder, address, city, state and zip in that order
        /// and stops at the first problem, returning its message and putting the control name in
        /// result. An empty return means the form is valid. In that case result still holds the
        /// month picker name set during the date check, so callers should test the returned message
        /// rather than result.
        /// </summary>
        public string Validate(out string result)
        {
            result = "";

            // Accepts 13 to 16 digits, or four X characters followed by four digits as in a masked
            // number. Spaces or dashes are rejected, so 4111 1111 1111 1111 fails.
            if (!Regex.IsMatch((CardNumber ?? ""), @"^(?:\d{13,16}|X{4}\d{4})$"))
              {
                result = "txtCardNumber";
                return "Card Number required 13 to 16 digits number field.";
              }

            DateTime expDate;
            
            // The text is year/month/01 built from the pickers. Adding one month lets the card
            // pass through its whole expiry month: for month 07 the parsed day is the first of
            // July, plus one month is the first of August, and the card counts as expired from
            // then on, compared in UTC.
            if(DateTime.TryParse(ExpirationYear +"/"+ExpirationMonth +"/01" , out expDate))
            {
                result = "pikExpMonth";
                if (expDate.AddMonths(1) <= DateTime.UtcNow)
                {
                    return "The credit card has expired.";
                }

            }
            else
            {

                // When parsing fails, this points at whichever picker is empty, checking month
                // first; if both are filled, the month picker is named.
                if (String.IsNullOrEmpty(ExpirationMonth))
                {
                    result = "pikExpMonth";
                    return "Invalid date";
                }
                if (String.IsNullOrEmpty(ExpirationYear))
                {
                    result = "pikExpYear";
                    return "Invalid date";
                }
                result = "pikExpMonth";
                return "Invalid date";

            }

            // The CVV must be exactly 3 or 4 digits, and an empty CVV fails here too.
            if (String.IsNullOrEmpty(CVV) || !Regex.IsMatch(CVV, @"^\d{3,4}$"))
            {
                result = "txtCVV";
                return "CVV optional 3 or 4 digits number field.";
              }

            if (String.IsNullOrEmpty(CardHolder))
            {
                result = "txtCardHolder";
                return "Missing Cardholder Name";
              }

            if (String.IsNullOrEmpty(Address))
              {
                result = "txtBillingAdd";
                return "Missing Address";
              }


            if (String.IsNullOrEmpty(City))
            {
                result = "txtCity";
                return "Empty City entry";
            }

            if (String.IsNullOrEmpty(State))
            {
                result = "pikState";
                return "Pick a state";
            }

            if (String.IsNullOrEmpty(ZipCode))
            {
                result = "txtZipCode";
                return "Missing zip code";
            }


            return string.Empty;

        }

        public void setState(string state)
        {
            State = state;
        }


        /// <summary>
        /// Turns a picker index into text. For ExpYear, index 0 is the current local year and 2 is
        /// two years later; for ExpMonth, index 0 becomes 01 and 11 becomes 12. The two-digit month
        /// keeps the text that Validate parses in year/MM/01 form, and any other item name changes
        /// nothing.
        /// </summary>
        public void setPikerData(int index, string item)
        {
            if (item == "ExpYear")
            {
                ExpirationYear = (DateTime.Now.Year + index).ToString();
            }
            if (item == "ExpMonth")
            {
                ExpirationMonth = (index + 1).ToString("00");
            }
        }

        /// <summary>
        /// Resets only the card and billing entries; plan fields such as Name and Price stay, so
        /// the same plan can be shown with a fresh form.
        /// </summary>
        public void clear()
        {
            CardNumber = string.Empty;
            CardHolder = string.Empty;
            ExpirationMonth = string.Empty;
            ExpirationYear = string.Empty;
            CVV = string.Empty;
            Address = string.Empty;
            City = string.Empty;
            State = string.Empty;
            ZipCode = string.Empty;

        }
    }

}
