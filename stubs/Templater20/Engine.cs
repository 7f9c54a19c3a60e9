namespace Templater20 { public class Engine {} public class ViewBag {} }
namespace Templater20.Filters { public interface ITemplaterFilter { string Filter(string value); } }
