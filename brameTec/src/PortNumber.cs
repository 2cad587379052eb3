/*
 * Validates a port number string and converts it to a ushort in the range 0-65535.
 */
using System;
using System.Globalization;

namespace brameTec
{
    public class PortNumber
    {
        private PortNumber()
        {
        }

        public static bool TryParse(string portNumber, out ushort result)
        {
            bool isValid = false;
            result = 0;

            if (portNumber == null)
            {
                throw new ArgumentNullException("Port number");
            }

            double resultDouble;
            // NumberStyles.Integer allows surrounding spaces and a sign but no decimal point or
            // group separators, so " 80 " passes while "8.0" and "65536" fail.
            if (double.TryParse(portNumber, NumberStyles.Integer, CultureInfo.InvariantCulture, out resultDouble) && resultDouble >= 0 && resultDouble <= 65535)
            {
                result = Convert.ToUInt16(resultDouble);
                isValid = true;
            }

            return isValid;
        }
    }
}
