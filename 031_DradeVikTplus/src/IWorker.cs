/*
 * A named worker with start, step and end events carrying summary and detailed text.
 */
namespace DradeVik.Tplus
{
    public delegate void Step(string summary, string detailed);

    public interface IWorker
    {
        string Name { get;}

        event Step OnStep;
        event Step OnEnd;
        event Step OnStart;
    }
}
