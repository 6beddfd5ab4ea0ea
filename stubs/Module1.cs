// Stand-in for the native activation library and the C++ runtime that the original mixed-mode
// module linked; neither can be had here.
using System.Runtime.InteropServices;
using System.Xml;

internal static unsafe class Module1
{
    internal static int hasp_act_set_option(sbyte* xml, void** info)
    {
        try
        {
            new XmlDocument().LoadXml(new string(xml));
            *info = (void*) Marshal.StringToHGlobalAnsi("");
            return 0;
        }
        catch (XmlException e)
        {
            *info = (void*) Marshal.StringToHGlobalAnsi(e.Message);
            return 1;
        }
    }

    internal static void hasp_act_release(void* info)
    {
        Marshal.FreeHGlobal((System.IntPtr) info);
    }

    internal static void copy_value(std.NativeCopyOperator* lhs, std.NativeCopyOperator* rhs)
    {
        *lhs = *rhs;
    }

    internal static void move_value(std.NativeMoveOperator* lhs, std.NativeMoveOperator* rhs)
    {
        *lhs = *rhs;
    }
}
