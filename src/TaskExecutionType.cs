/// <summary>
/// How a task runs: synchronously, asynchronously or as a coroutine.
/// </summary>
public enum TaskExecutionType
{
    TypeSync,
    TypeAsync,
    TypeCoroutine
}
