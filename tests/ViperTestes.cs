/*
 * Tests stage 4 enemies one kind at a time. Each test instantiates prefabs from Level4 into the
 * game the constructor set up, sets comportamento and runs time. It then checks positions,
 * rotations, velocities or the TiroInimigoGenerico objects left behind.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The stage 4 prefabs in a scene whose own waves are stopped, the ship below the arena's middle.
/// </summary>
public class ViperTestes
{
    GM gm;
    Level4 fase;

    public ViperTestes()
    {
        gm = Cena.Jogo();
        Cena.RodarAte(() => gm.levelAtual != null, 10);
        // Stopping R_spawn keeps the stage from adding its own enemies, so every enemy and shot
        // found belongs to the test.
        gm.StopCoroutine(gm.levelAtual.R_spawn);
        gm.Nave.transform.position = new Vector3(0, -10, 0);
        // The fourth entry of gm.level is cast to Level4 to reach its prefabs.
        fase = (Level4)gm.level[3];
    }

    T Novo<T>(T prefab, Vector2 posicao) where T : Component
    {
        return Object.Instantiate(prefab, posicao, Quaternion.identity);
    }

    [Fact]
    public void ViperWingVoaComoOComportamentoDiz()
    {
        // All four wings start at (-25, -10), so the only difference between them is
        // comportamento; alvoManual gives Perseguir a fixed target.
        InimigoViperWing perseguir = Novo(fase.viperWing, new Vector2(-25, -10));
        perseguir.comportamento = (int)InimigoViperWing.Comportamento.Perseguir;
        perseguir.alvoManual = new Vector2(-15, 8);
        InimigoViperWing dash = Novo(fase.viperWing, new Vector2(-25, -10));
        dash.comportamento = (int)InimigoViperWing.Comportamento.Dash;
        InimigoViperWing circular = Novo(fase.viperWing, new Vector2(-25, -10));
        circular.comportamento = (int)InimigoViperWing.Comportamento.Circular;
        InimigoViperWing subir = Novo(fase.viperWing, new Vector2(-25, -10));
        subir.comportamento = (int)InimigoViperWing.Comportamento.SpawnRandom;
        Cena.Rodar(5);

        // Perseguir flies to its point and stays about it; Dash crosses sideways at 6.
        Assert.True(Vector2.Distance(perseguir.transform.position, new Vector2(-15, 8)) < 4);
        // Speed is compared to two decimals. An x past -10 with y still within 4 of -10 shows a
        // sideways path.
        Assert.Equal(6, dash.GetComponent<Rigidbody2D>().velocity.magnitude, 2);
        Assert.True(dash.transform.position.x > -10 && Mathf.Abs(dash.transform.position.y + 10) < 4);
        // Circular charges its energy ball in the middle of the arena.
        Assert.Contains(Object.FindObjectsOfType<TiroInimigoGenerico>(), t => t.transform.position == Vector3.zero && t.transform.localScale.x > 0);
        // SpawnRandom goes straight up.
        Assert.Equal(-25, subir.transform.position.x, 1);
        Assert.True(subir.transform.position.y > 0);
    }

    [Fact]
    public void ViperClawDesceEmGuardaOuPersegueGirandoAsGarras()
    {
        InimigoViperClaw descer = Novo(fase.viperClaw, new Vector2(-5, 15));
        descer.comportamento = (int)InimigoViperClaw.Comportamento.Descer;
        InimigoViperClaw perseguir = Novo(fase.viperClaw, new Vector2(5, 15));
        perseguir.comportamento = (int)InimigoViperClaw.Comportamento.Perseguir;
        Cena.Rodar(5);

        // Descer lowers the claw from y 15 with its left claw held at 290 degrees and the
        // container unturned; only Perseguir turns its container.
        Assert.True(descer.transform.position.y < 15);
        Assert.Equal(290, descer.garraL.transform.localEulerAngles.z, 0);
        Assert.Equal(0, descer.container.transform.localEulerAngles.z);
        Assert.NotEqual(0, perseguir.container.transform.localEulerAngles.z);
    }

    [Fact]
    public void ViperShooterDesceVarrendoOuAtiraLequesDosLados()
    {
        InimigoViperShooter descer = Novo(fase.viperShooter, new Vector2(0, 10));
        descer.comportamento = (int)InimigoViperShooter.Comportamento.Descer;
        Cena.Rodar(2);
        // Descer leaves shots of comportamento 1 and none of 2. It and its shots are destroyed, so
        // the count below sees only the Lateral shooter's 10 shots of comportamento 2 and 8 of
        // comportamento 1.
        TiroInimigoGenerico[] tiros = Object.FindObjectsOfType<TiroInimigoGenerico>();
        Assert.Contains(tiros, t => t.comportamento == 1);
        Assert.DoesNotContain(tiros, t => t.comportamento == 2);
        Object.Destroy(descer.gameObject);
        foreach (TiroInimigoGenerico t in tiros) Object.Destroy(t.gameObject);

        InimigoViperShooter lateral = Novo(fase.viperShooter, new Vector2(0, 10));
        lateral.comportamento = (int)InimigoViperShooter.Comportamento.Lateral;
        Cena.Rodar(2);
        tiros = Object.FindObjectsOfType<TiroInimigoGenerico>();
        Assert.Equal(10, tiros.Count(t => t.comportamento == 2));
        Assert.Equal(8, tiros.Count(t => t.comportamento == 1));
    }

    [Fact]
    public void BombaDoShooterSoEstouraDentroDaArea()
    {
        InimigoViperShooter shooter = Novo(fase.viperShooter, new Vector2(0, 10));
        // comportamento 2 is set directly to get bombs, which are shots of comportamento 0; one
        // must appear within 4 units.
        shooter.comportamento = 2;
        Assert.True(Cena.RodarAte(() => Object.FindObjectsOfType<TiroInimigoGenerico>().Any(t => t.comportamento == 0), 4));
        foreach (TiroInimigoGenerico bomba in Object.FindObjectsOfType<TiroInimigoGenerico>().Where(t => t.comportamento == 0))
        {
            // Each bomb is moved to (30, 0) and stopped, and no shot of comportamento 3 may appear
            // there within one unit.
            bomba.transform.position = new Vector3(30, 0, 0);
            bomba.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }
        Cena.Rodar(1);
        Assert.DoesNotContain(Object.FindObjectsOfType<TiroInimigoGenerico>(), t => t.comportamento == 3);
    }

    [Fact]
    public void FireflyQuePerdeUmaAsaCaiParaOLadoDelaEMorre()
    {
        InimigoViperFirefly firefly = Novo(fase.viperFireFly, new Vector2(0, 5));
        Cena.Rodar(0.1f);
        // Damaging the InimigoGenerico on asaR by 100 makes the firefly move toward negative x
        // within 0.1 and be destroyed within 5.
        firefly.asaR.GetComponent<InimigoGenerico>().receberDano(100);
        Cena.Rodar(0.1f);
        Assert.True(firefly.GetComponent<Rigidbody2D>().velocity.x < 0);
        Assert.True(Cena.RodarAte(() => firefly == null, 5));
    }

    [Fact]
    public void CampoLentoFreiaANaveSoEnquantoElaEstaDentro()
    {
        Nave nave = gm.Nave;
        float normal = nave.velocidadeAtual();
        ObstaculoSlowField campo = Novo(fase.slowField, nave.transform.position);
        // Scale 10 makes the field cover the ship. Moving it to (20, 10) or destroying it restores
        // exactly the normal speed, and moving it back slows the ship again.
        campo.transform.localScale = new Vector3(10, 10, 10);
        Cena.Rodar(0.1f);
        Assert.True(nave.velocidadeAtual() < normal);

        campo.transform.position = new Vector3(20, 10, 0);
        Cena.Rodar(0.1f);
        Assert.Equal(normal, nave.velocidadeAtual());

        campo.transform.position = nave.transform.position;
        Cena.Rodar(0.1f);
        Assert.True(nave.velocidadeAtual() < normal);
        Object.Destroy(campo.gameObject);
        Cena.Rodar(0.1f);
        Assert.Equal(normal, nave.velocidadeAtual());
    }
}
