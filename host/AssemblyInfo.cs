// The tests build the same scenes and card prefabs through the host.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]
