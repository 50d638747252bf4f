using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests : SceneTest
{
    static MainMenuScript Menu()
    {
        GameObject asteroide = Engine.Prefab(new GameObject("asteroide"));
        new GameObject("meteoritos");
        return SceneBuilder.Build<MainMenuScript>("Controller", m =>
        {
            m.nivelesImages = Enumerable.Range(1, 6).Select(i => SceneBuilder.Blank("nivel" + i)).ToList();
            m.asteroide = asteroide;
            m.nave.AddComponent<Animator>();
        });
    }

    [Fact]
    public void CourseTwoInCatalanShowsItsTitleAndGoesToTheGamesAfterTheShip()
    {
        GameState.Instance.Languaje = "CAT";
        GameState.Instance.ActiveUserLevel = 2;
        MainMenuScript m = Menu();
        Engine.Step(0.02f);

        Assert.Equal("P, M, L, LL, S/SS", m.titulo.text);
        Assert.True(m.lectoNautas.activeSelf);
        Assert.False(m.lectonautasInteractivo.activeSelf);
        Assert.Equal("nivel2", m.imgMostrar.sprite.name);

        m.goJuegos();
        Engine.Run(1.2f);
        Assert.Null(SceneManager.lastLoaded);
        Engine.Run(0.2f);
        Assert.Equal("SelectorJuegosScene", SceneManager.lastLoaded);
        Assert.Empty(Engine.exceptions);
    }
}
