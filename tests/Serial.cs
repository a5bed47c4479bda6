// The parts' tests share Mono's registry (the CyteTia service's Config key) and process-wide settings: run them one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
