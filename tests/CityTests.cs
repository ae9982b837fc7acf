using System;
using System.Linq;
using GameSparks.Core;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class CityTests
{
    readonly ITestOutputHelper o;
    public CityTests(ITestOutputHelper o) { this.o = o; }

    static void City()
    {
        Game.isMoving = Game.isGamePause = Game.isBuildingCollider = false;
        Game.currentControlType = ControlType.None;
        Play.SignedIn();
        Play.Do("click PlayButton", "wait 0.1");
    }

    void Log(string s)
    {
        TaxiCarScript t = TaxiCarScript.instance;
        o.WriteLine(s + " now=" + Time.time + " pos " + t.transform.position + " rot " + t.transform.eulerAngles + " speed " + t.speed + " fuel " + t.PetrolInTank + " hp " + t.carHealth + " moving " + Game.isMoving + " bal " + Play.Balance);
    }

    [Fact]
    public void X_Back()
    {
        City();
        Play.Do("press BrakePedal");
        for (int i = 0; i < 60; i++)
        {
            Play.Do("wait 0.25");
            Log("");
            if (Play.Shows("PetrolPumpButton")) { Log("pump"); Play.Do("click PetrolPumpButton", "click PetrolPumpCloseButton"); }
            if (Play.Shows("AutoRepairButton")) { Log("repair"); Play.Do("click AutoRepairButton", "click AutoRepairCloseButton"); }
        }
        o.WriteLine(Program.Screen());
    }
}
