/*
 * Wraps native activation option calls. setCommonOption builds an XML option document holding
 * escaped proxy credentials and passes it to setOption. setOption copies the text into a
 * stack-allocated, zero-terminated byte buffer and calls the native setter. It keeps the returned
 * pointer as the handle and also reads it as a C string into lastError, which getLastError
 * returns. The stored handle goes to hasp_act_release before each new setOption call and on
 * Dispose.
 */
namespace ActivationAPI
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security;

    public partial class Activate : IDisposable
    {
        private string lastError;
        private unsafe void* myHaspHandle;

        public unsafe Activate()
        {
            myHaspHandle = null;
        }

        private unsafe void ReleaseHandle()
        {
            Module1.hasp_act_release(myHaspHandle);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool setCommonOption(string user, string pass)
        {
            string xml = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>";
            xml += "<option>";
            xml += "   <server_connection>";
            xml += "      <proxy>";
            // SecurityElement.Escape replaces XML special characters so the credentials cannot
            // break the markup; for example "a&b" becomes "a&amp;b".
            xml += "         <user>" + SecurityElement.Escape(user) + "</user>";
            xml += "         <password>" + SecurityElement.Escape(pass) + "</password>";
            xml += "      </proxy>";
            xml += "   </server_connection>";
            xml += "</option>";
            return setOption(xml);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool setOption(string xml)
        {
            // The extra byte holds the terminating zero that String2CString writes; for example
            // "abc" needs 4 bytes.
            sbyte* buffer = stackalloc sbyte[xml.Length + 1];
            String2CString(xml, buffer);
            // The previous handle is passed to the native release before the field is overwritten
            // below.
            ReleaseHandle();
            void* info = null;
            int status = Module1.hasp_act_set_option(buffer, &info);
            myHaspHandle = info;
            // The pointer stored as the handle is also read as a zero-terminated byte string;
            // status 0 is treated as success.
            lastError = CString2String((sbyte*) info);
            return status == 0;
        }

        public string getLastError()
        {
            return lastError;
        }

        private unsafe string CString2String(sbyte* input)
        {
            sbyte* cursor;
            string str = null;
            // A native string whose first byte is zero yields null, not an empty string.
            sbyte ch = input[0];
            if (ch != 0)
            {
                cursor = input;
                do
                {
                    // Each byte becomes one char, so bytes 0x80 to 0xFF map to U+0080 to U+00FF.
                    str = str + (char) (byte) ch;
                    cursor = cursor + 1;
                    ch = cursor[0];
                }
                while (ch != 0);
            }
            return str;
        }

        private unsafe void String2CString(string input, sbyte* output)
        {
            int index = 0;
            if (0 < input.Length)
            {
                do
                {
                    // Only the low byte of each UTF-16 char is kept; for example 'é' (U+00E9)
                    // becomes 0xE9.
                    output[index] = (sbyte) input[index];
                    index++;
                }
                while (index < input.Length);
            }
            output[index] = 0;
        }

        protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // The native release runs only when disposing is true, which is the call made from
            // Dispose(); the handle is cleared so that a second Dispose releases nothing.
            if (disposing)
            {
                Module1.hasp_act_release(myHaspHandle);
                myHaspHandle = null;
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
