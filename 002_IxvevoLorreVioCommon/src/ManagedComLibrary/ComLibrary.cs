/*
 * P/Invoke declarations for the native pipe library hpicl.dll. They open and close a pipe by name,
 * send a message with an integer id and a payload of a given size, and register a callback for one
 * message id.
 */
using System;
using System.Runtime.InteropServices;

namespace ManagedComLibrary
{
    internal class ComLibrary
    {
        [DllImport("hpicl.dll", EntryPoint = "StartPipe")]
        public static extern void StartPipe(string pipeName);

        [DllImport("hpicl.dll", EntryPoint = "StopPipe")]
        public static extern int StopPipe(string pipeName);

        /// <summary>
        /// The delegate passed to RegisterForMessage must stay referenced by managed code while
        /// registered, or garbage collection may free it before native code calls it.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void PipeCallback(IntPtr content);

        public enum MessageResult
        {
            OK = 0,
            FALSE = 1
        };

        /// <summary>
        /// AsAny marshals the content object by its runtime type, so a string or a blittable array
        /// can be passed.
        /// </summary>
        [DllImport("hpicl.dll", EntryPoint = "SendPipeMessage")]
        public static extern MessageResult SendPipeMessage(
            string pipeName,
            int msgId,
            [MarshalAs(UnmanagedType.AsAny)] object content,
            Int32 size);

        [DllImport("hpicl.dll", EntryPoint = "RegisterForMessage")]
        public static extern void RegisterForMessage(
            string pipeName,
            int msgId,
            PipeCallback callback);
    }
}
