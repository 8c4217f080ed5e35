using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Program.Tests")]
