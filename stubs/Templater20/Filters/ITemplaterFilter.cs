// Small working replacement for the outside Templater20 engine, written from this project's templates.
namespace Templater20.Filters
{
    /// <summary>
    /// A filter written after | in {{ value | Name }}; the engine finds it by its class name.
    /// </summary>
    public interface ITemplaterFilter
    {
        string Filter(string value);
    }
}
