using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("VELLABEX.Nabivalka.PU6.Tests")]
