/*
 * Packs a set of operation codes into one int whose decimal digits are the codes, kept in
 * ascending order without repeats, and answers membership questions by searching that digit
 * string. addOperation inserts a code, keeps sign-and-seal (3) apart from sign (1) and seal (2),
 * and converts the result back to an int. The has methods each look for a single digit, and
 * combinePSSOperations builds a set from flags by calling addOperation repeatedly, starting at
 * zero. Because create is code 0, it never survives as a digit inside a larger set, since leading
 * zeros vanish in the conversion.
 */
using System;
using PDFSnS;

namespace PDFSnS
{
    public class PSSOperationCodeManager
    {
        public static int PSS_CREATE = 0;
        public static int PSS_SIGN = 1;
        public static int PSS_SEAL = 2;
        public static int PSS_SIGN_N_SEAL = 3;
        public static int OPEN_IN_PSS = 4;
        public static int PSS_EMAIL = 5;
        public static int PSS_ADD_BLANK_FIELDS = 6;
        /// <summary>
        /// addOperation accepts codes 0 through PSS_OPERATIONS_COUNT - 1; any other code makes it
        /// return 0.
        /// </summary>
        public static int PSS_OPERATIONS_COUNT = 7;

        public static int addOperation(int srcOperationCollection, int operationToAdd)
        {
            if ((operationToAdd >= 0) && (operationToAdd <= (PSS_OPERATIONS_COUNT - 1)))
            {
                string operationCollection = null;
                // The sign is dropped, so a negative collection is searched by its absolute value;
                // the unchanged-return branches below still hand back the original negative value.
                operationCollection = String.Format("{0}", Math.Abs(srcOperationCollection));
                string operation = null;
                operation = String.Format("{0}", operationToAdd);
                int i = operationCollection.IndexOf(operation);
                if (i >= 0)
                {
                    // It exists, return collection un-modified.
                    return srcOperationCollection;
                }
                if ((operationToAdd == PSS_SIGN) || (operationToAdd == PSS_SEAL))
                {
                    // We're trying to add either of the two actions, check whether the collection already contains SignN Seal.
                    i = operationCollection.IndexOf(PSS_SIGN_N_SEAL.ToString());
                    if (i >= 0)
                    {
                        // SignNSeal (that already covers both Seal and Sign) exists, can't add Seal or Sign, return un-modified collection.
                        return srcOperationCollection;
                    }
                }

                // Adding 3 strips every 1 and 2 digit first; for example, 125 becomes "5", and
                // inserting 3 then gives 35.
                if (operationToAdd == PSS_SIGN_N_SEAL)
                {
                    // Incoming operation is SignNSeal, remove Seal and Sign if already there.
                    try
                    {
                        operationCollection = operationCollection.Replace(PSS_SIGN.ToString(), string.Empty);
                    }
                    catch { }
                    try
                    {
                        operationCollection = operationCollection.Replace(PSS_SEAL.ToString(), string.Empty);
                    }
                    catch { }
                }

                // The digit goes in front of the first digit not smaller than it, which keeps the
                // order ascending. For example, adding 2 to 15 inserts at index 1, giving 125. A
                // collection of 0 yields "0" followed by the digit, and Convert.ToInt32 drops the
                // leading zero.
                bool isAdded = false;
                for (int n = 0; n < operationCollection.Length; n++)
                {
                    if (operationCollection[n] >= operation[0])
                    {
                        operationCollection = operationCollection.Insert(n, operation);
                        isAdded = true;
                        break;
                    }
                }

                if (isAdded == false)
                {
                    operationCollection += operation;
                }

                return Convert.ToInt32(operationCollection);
            }
            return 0;
        }

        /// <summary>
        /// Each test searches for the code's digit anywhere in the decimal text, so it relies on
        /// every code being one digit; for example, hasSignOperation(145) is true.
        /// </summary>
        public static bool hasSignOperation(int operations)
        {
            string strOperations = String.Format("{0}", operations);
            int i = strOperations.IndexOf(PSS_SIGN.ToString());
            if (i >= 0)
            {
                return true;
            }
            return false;
        }

        public static bool hasSealOperation(int operations)
        {
            string strOperations = String.Format("{0}", operations);
            int i = strOperations.IndexOf(PSS_SEAL.ToString());
            if (i >= 0)
            {
                return true;
            }
            return false;
        }

        public static bool hasSignAndSealOperation(int operations)
        {
            string strOperations = String.Format("{0}", operations);
            int i = strOperations.IndexOf(PSS_SIGN_N_SEAL.ToString());
            if (i >= 0)
            {
                return true;
            }
            return false;
        }

        public static bool hasOpenOperation(int operations)
        {
            string strOperations = String.Format("{0}", operations);
            int i = strOperations.IndexOf(OPEN_IN_PSS.ToString());
            if (i >= 0)
            {
                return true;
            }
            return false;
        }

        public static bool hasEmailOperation(int operations)
        {
            string strOperations = String.Format("{0}", operations);
            int i = strOperations.IndexOf(PSS_EMAIL.ToString());
            if (i >= 0)
            {
                return true;
            }
            return false;
        }

        public static bool hasAddBlankFieldsOperation(int operations)
        {
            string strOperations = String.Format("{0}", operations);
            int i = strOperations.IndexOf(PSS_ADD_BLANK_FIELDS.ToString());
            if (i >= 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sign is tested before seal and before sign-and-seal, so a value holding several of them
        /// reports the first match; a set with none of 1, 2 or 3 gives PSS_CREATE.
        /// </summary>
        public static int extractPrimaryOperation(int operations)
        {
            if (PSSOperationCodeManager.hasSignOperation(operations))
            {
                return PSS_SIGN;
            }
            if (PSSOperationCodeManager.hasSealOperation(operations))
            {
                return PSS_SEAL;
            }
            if (PSSOperationCodeManager.hasSignAndSealOperation(operations))
            {
                return PSS_SIGN_N_SEAL;
            }
            return PSS_CREATE;
        }

        /// <summary>
        /// Sign and seal together become the single code 3. For example, sign, seal, open and email
        /// give 0, then 3, 34 and 345, so the call returns 345; with all flags false it returns 0.
        /// </summary>
        public static int combinePSSOperations(bool sign, bool seal, bool openInPSS, bool email, bool addBlandFields)
        {
            int op = 0;

            if ((sign == true) && (seal == true))
            {
                op = PSSOperationCodeManager.addOperation(op, PSSOperationCodeManager.PSS_SIGN_N_SEAL);
            }
            else
            {
                if (sign == true)
                {
                    op = PSSOperationCodeManager.addOperation(op, PSSOperationCodeManager.PSS_SIGN);
                }
                else if (seal == true)
                {
                    op = PSSOperationCodeManager.addOperation(op, PSSOperationCodeManager.PSS_SEAL);
                }
            }

            if (openInPSS == true)
            {
                op = PSSOperationCodeManager.addOperation(op, PSSOperationCodeManager.OPEN_IN_PSS);
            }

            if (email == true)
            {
                op = PSSOperationCodeManager.addOperation(op, PSSOperationCodeManager.PSS_EMAIL);
            }

            if (addBlandFields == true)
            {
                op = PSSOperationCodeManager.addOperation(op, PSSOperationCodeManager.PSS_ADD_BLANK_FIELDS);
            }

            return op;
        }
    }
}
