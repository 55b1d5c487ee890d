using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("ObteMex.Tests")]
