/*
 * Contract for running an action without blocking the caller.
 */
using System;

namespace Ixvevo.LorreVio.Common.Helpers
{
    public interface ITaskHelper
    {
        void RunAsync(Action action);
    }
}
