namespace std
{
    using System.Runtime.CompilerServices;
    using Microsoft.VisualC;

    [NativeCppClass, MiscellaneousBits(0x40), DebugInfoInPDB]
    internal struct NativeCopyOperator
    {
        [SpecialName]
        public static unsafe void CopyValue(NativeCopyOperator* lhs, NativeCopyOperator* rhs)
        {
            // Forwards to Module1.copy_value; both pointers must reference valid native objects.
            Module1.copy_value(lhs, rhs);
        }
    }

    [NativeCppClass, DebugInfoInPDB, MiscellaneousBits(0x40)]
    internal struct NativeMoveOperator
    {
        [SpecialName]
        public static unsafe void MoveValue(NativeMoveOperator* lhs, NativeMoveOperator* rhs)
        {
            // Forwards to Module1.move_value; both pointers must reference valid native objects.
            Module1.move_value(lhs, rhs);
        }
    }
}
