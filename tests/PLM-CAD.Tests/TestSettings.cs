// Mono 6.8 now and then fails to compile a method that two test classes reach first at the same
// time (BadImageFormatException "Method has zero rva", or a crashed test host), so the classes run
// one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
