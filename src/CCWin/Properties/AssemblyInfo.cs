[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("CCWin.Tests")]
