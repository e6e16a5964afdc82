/*
 * Delegate signatures for notices while the object module runs: a step between instruction
 * counters, stack pops and pushes, start, stop and memory writes.
 */
namespace Tiny
{
    // delegates used when executing the object module 

    public delegate void StepCompleteDelegate(
        int OldInstructionCounter, int NewInstructionCounter);
    public delegate void PopCompleteDelegate();
    public delegate void PushCompleteDelegate(int Contents);
    public delegate void ExecutionStartedDelegate();
    public delegate void ExecutionStopedDelegate();
    public delegate void MemoryChangedDelegate(int AddressChanged, int NewValue);
}
