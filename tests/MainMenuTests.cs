/*
 * Checks that course two in Catalan titles the main menu with its letters, swaps the interactive
 * lectonautas for the plain one and loads the games selector once the ship's flight has run.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MainMenuTests : SceneTest
{
    [Fact]
    public void CourseTwoInCatalanShowsItsTitleAndGoesToTheGamesAfterTheShip()
    {
        GameState.Instance.Languaje = "CAT";
        GameState.Instance.ActiveUserLevel = 2;
        MainMenuScript m = Scenes.MainMenu();
        // Set opposite to what start-up shows for this course, so the swap can be seen.
        m.lectonautasInteractivo.SetActive(true);
        m.lectoNautas.SetActive(false);
        Engine.Step(0.02f);

        Assert.Equal("P, M, L, LL, S/SS", m.titulo.text);
        Assert.True(m.lectoNautas.activeSelf);
        Assert.False(m.lectonautasInteractivo.activeSelf);
        Assert.Equal("nivel2", m.imgMostrar.sprite.name);

        m.goJuegos();
        // The load comes between 1.2 s and 1.4 s after the tap.
        Engine.Run(1.2f);
        Assert.Null(SceneManager.lastLoaded);
        Engine.Run(0.2f);
        Assert.Equal("SelectorJuegosScene", SceneManager.lastLoaded);
        Assert.Empty(Engine.exceptions);
    }
}
