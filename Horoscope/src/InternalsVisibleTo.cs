// The tests (tests/Tests.csproj, assembly Tests) call the program's internal helpers.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]
