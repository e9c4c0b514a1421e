// The engine world, Config.instance and PhotonEngine.Instance are static: the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
