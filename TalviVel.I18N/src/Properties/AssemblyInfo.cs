using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("TalviVel.Tests")]
