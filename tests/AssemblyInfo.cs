// WinForms, serial and socket tests share the display and devices: run them one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
