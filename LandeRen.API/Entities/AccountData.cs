/*
 * Holds one account's data as a mutable object: identity, contact details, optional lifecycle
 * timestamps, a quantity paired with a maximum, and the account type in two separate forms. Every
 * property reads and writes its own backing field directly, with no validation or conversion.
 */
using System;

namespace LandeRen.API.Entities
{
    public class AccountData
    {
        private long id;
        private string name;
        /// <summary>
        /// The three dates are nullable, so an account can lack any of them, and readers must check
        /// HasValue before using Value.
        /// </summary>
        private DateTime? dateCreated;
        private DateTime? dateUpdated;
        private DateTime? dateExpires;
        private string email;
        /// <summary>
        /// String form of the account type, exposed as Type; it is not kept in step with the typed
        /// field below, so setting Type leaves TypeValue unchanged, and the reverse.
        /// </summary>
        private string accountType;
        /// <summary>
        /// Exposed as Quantity and paired with max, exposed as MaxQuantity; nothing keeps count at
        /// or below max, so Quantity 12 with MaxQuantity 10 is stored as given.
        /// </summary>
        private int count;
        private int max;
        private AccountType type;

        public long Id
        {
            get
            {
                return id;
            }

            set
            {
                id = value;
            }
        }

        public string Name
        {
            get
            {
                return name;
            }

            set
            {
                name = value;
            }
        }

        public DateTime? DateCreated
        {
            get
            {
                return dateCreated;
            }

            set
            {
                dateCreated = value;
            }
        }

        public DateTime? DateUpdated
        {
            get
            {
                return dateUpdated;
            }

            set
            {
                dateUpdated = value;
            }
        }

        public DateTime? DateExpires
        {
            get
            {
                return dateExpires;
            }

            set
            {
                dateExpires = value;
            }
        }

        public string Email
        {
            get
            {
                return email;
            }

            set
            {
                email = value;
            }
        }

        public string Type
        {
            get
            {
                return accountType;
            }

            set
            {
                accountType = value;
            }
        }

		public int Quantity
		{
			get
			{
				return count;
			}

			set
			{
				count = value;
			}
		}

		public int MaxQuantity
		{
			get
			{
				return max;
			}

			set
			{
				max = value;
			}
		}

		public AccountType TypeValue
		{
			get
			{
				return type;
			}

			set
			{
				type = value;
			}
		}
	}
}
