using UnityEngine;
using Xunit;

public class IntroJobTests
{
    [Fact]
    public void ANewPlayerSignsInAsGuestCreatesAHeroAndEntersTheTown()
    {
        // Config.instance is static: the optional table this run loads is put back as it was for the tests after.
        TeamBattlefield teamBattlefield = Config.instance.TeamBattlefield;
        try
        {
            using (GameRun.InTown())
            {
                Town town = GameObject.FindObjectOfType<Town>();
                Assert.Null(GameObject.FindObjectOfType<Intro>());
                Assert.NotNull(GameObject.FindObjectOfType<GameUI>());
                Assert.Same(TownController.Inst, town.Controller);
                Assert.Same(TownController.Inst, PhotonEngine.Instance.Controller);
                Assert.Equal("Newhero", Config.instance.SelectedPlayCharacter.Name);
                Assert.Equal(Config.instance.SelectedPlayCharacter.CharacterAccountId, TownController.Inst.PlayerId);
            }
        }
        finally
        {
            Config.instance.TeamBattlefield = teamBattlefield;
        }
    }
}
