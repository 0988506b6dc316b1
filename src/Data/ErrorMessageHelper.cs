/*
 * Shared holder for the last server error, kept as two pairs. Error and ObjectType hold a general
 * failure and the type it concerned; ValidatonError and ValidatedObject hold a field-level failure
 * and the field it named. AuthenticationProvider fills these pairs. Values persist until
 * overwritten or until clear runs.
 */
using System;

namespace LanriZo.Data
{
    public class ErrorMessageHelper
    {
        public static ErrorMessageHelper Instance
        {
            get { return instance.Value; }
        }

        public string Error
        {
            get { return error; }
            set { error = value; }
        }
        public string ObjectType
        {
            get { return objectType; }
            set { objectType = value; }
        }

        public string ValidatonError
        {
            get { return validatonError; }
            set { validatonError = value; }
        }

        public string ValidatedObject
        {
            get { return validatedObject; }
            set { validatedObject = value; }
        }

        public ErrorMessageHelper()
        {
            
        }

        /// <summary>
        /// Sets all four values to empty strings. Before the first clear they start as null, so
        /// readers may see either.
        /// </summary>
        public void clear()
        {
            error = String.Empty;
            objectType = String.Empty;
            validatonError = String.Empty;
            validatedObject = String.Empty;
        }

        private string error;
        private string objectType;
        private string validatonError;
        private string validatedObject;

        /// <summary>
        /// One instance for the whole process, built on first access to Instance.
        /// </summary>
        static readonly Lazy<ErrorMessageHelper> instance = new Lazy<ErrorMessageHelper>(() => new ErrorMessageHelper());
    }
}
