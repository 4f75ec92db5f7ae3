using System.Linq;
using GameSparks.StandIn;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static World;

// Jobs E (combat) and F (taming and pets), each run from the start in the example's room.
public class CombatPetJobsTests
{
    static GameObject Animal(string name)
    {
        return GameObject.FindGameObjectsWithTag("Enemy").First(e => e.GetComponent<_rex>() != null && e.GetComponent<_rex>()._unitName == name);
    }

    static void Click(GameObject unit)
    {
        unit.GetComponentInChildren<_selectionScript>().OnPointerClick(new PointerEventData());
    }

    static void StandBy(GameObject unit)
    {
        Player.instance.transform.position = unit.transform.position + new Vector3(1.5f, 0.13f, 0);
    }

    // The room loaded, the player standing in the boar's reach: its bites (HIT) land on the player.
    static GameObject BoarInReach()
    {
        World.Room();
        GameObject boar = Animal("Boar");
        StandBy(boar);
        Enter(boar);
        return boar;
    }

    // The one damage number on screen.
    static int ShownDamage()
    {
        return int.Parse(_dmgTextController.instance.GetComponentsInChildren<Text>().Single(t => t.text != "").text);
    }

    // Flat distance between two units.
    static float Apart(GameObject a, GameObject b)
    {
        return Vector2.Distance(new Vector2(a.transform.position.x, a.transform.position.z), new Vector2(b.transform.position.x, b.transform.position.z));
    }

    static ConditionScript Icon(GameObject panel, string effect)
    {
        return panel.GetComponentsInChildren<ConditionScript>().FirstOrDefault(c => c._effectID == effect);
    }

    // The equipment save with a pet card in slot 14 (exp, seven stats, current HP).
    static System.Collections.Generic.Dictionary<string, object> PetSave(int exp, int hp)
    {
        return Save(("Equipment", new string(';', 14) + "Boar Card,1,Boar Card,Bonnie," + exp + ",4,3,8,4,3,3,2," + hp));
    }

    [Fact]
    public void E01_SelectTarget()
    {
        World.Room();
        Player p = Player.instance;
        GameObject boar = Animal("Boar"), wolf = Animal("Wolf");

        Click(boar);
        Assert.Same(boar, p._attackTarget);
        Assert.True(p._attackGO.activeSelf);
        Assert.True(boar.GetComponent<_rex>()._selection.activeSelf);
        Assert.True(boar.GetComponent<_rex>()._unitPanelTab.activeSelf);

        Click(wolf);
        Assert.Same(wolf, p._attackTarget);
        Assert.False(boar.GetComponent<_rex>()._selection.activeSelf);
        Assert.False(boar.GetComponent<_rex>()._unitPanelTab.activeSelf);
        Assert.True(wolf.GetComponent<_rex>()._selection.activeSelf);
    }

    [Fact]
    public void E02_MeleeAttack()
    {
        // A club with club skill 6 (LOADINV's _CLU): each skill level adds _atkLvBonus.
        World.Room(Save(("Equipment", ";Flint Oak Club I.,1"), ("_CLU", 1600)));
        Player p = Player.instance;
        GameObject boar = Animal("Boar");
        _rex rex = boar.GetComponent<_rex>();
        Click(boar);
        StandBy(boar);
        Random.InitState(4);

        p._attackBasic();
        Assert.True(p.animator.GetBool("_attack"));
        p.gameObject.SendMessage("Calculate");
        p.gameObject.SendMessage("HIT");

        int dmg = ShownDamage(), club = p._clubAtk + 6 * p._atkLvBonus - rex._def;
        Assert.InRange(dmg, p._atk - 2 + club, p._atk + 1 + club);
        Assert.Equal(rex._maxHp - dmg, rex._currentUnitHealth);
        Assert.Equal((rex._maxHp - dmg).ToString(), rex._unitHealthText.text);
        Assert.True(rex._isAggravated);
        Assert.Contains(_dmgParticlesController.instance.GetComponentsInChildren<_dmgParticleScript>(), x => x.gameObject.activeSelf);
    }

    [Fact]
    public void E03_AnimalFightsBack()
    {
        World.Room();
        Player p = Player.instance;
        GameObject boar = Animal("Boar");
        _rex rex = boar.GetComponent<_rex>();
        Vector3 home = boar.transform.position;
        p.transform.position = home + new Vector3(4, 0.13f, 0);
        Enter(boar);
        Assert.Same(p.gameObject, rex._rexTarget);

        StandInHost.RunSeconds(1f);
        Assert.True(Vector3.Distance(boar.transform.position, p.transform.position) < rex._attackDistance);
        Assert.True(boar.GetComponent<Animator>().GetBool("_attack"));
        Random.InitState(1);
        boar.SendMessage("HIT");
        int dmg = ShownDamage();
        Assert.True(dmg > 0);
        Assert.Equal(p._maxHp - dmg, p._currentUnitHealth);
        Assert.Equal("HP " + (p._maxHp - dmg) + " / " + p._maxHp, p._unitHealthText.text);

        // The player runs off: the boar follows to the edge of its ground, then walks home and rests.
        p.transform.position = home + new Vector3(40, 0.13f, 0);
        boar.SendMessage("Calculate");
        StandInHost.RunSeconds(8f);
        Assert.Equal(home, boar.transform.position);
        Assert.Null(rex._rexTarget);
        Assert.False(rex.enabled);

        // The player walks in again: the resting boar wakes and turns on the player.
        Enter(boar);
        Assert.True(rex.enabled);
        Assert.Same(p.gameObject, rex._rexTarget);
    }

    [Fact]
    public void E04_AnimalDies()
    {
        World.Room(Save(("Equipment", ";Flint Oak Knife I.,1")));
        Player p = Player.instance;
        GameObject boar = Animal("Boar");
        _rex rex = boar.GetComponent<_rex>();
        Click(boar);
        StandBy(boar);
        Random.InitState(2);
        p._attackBasic();
        int hits = 0;
        while (!rex._inactive && hits++ < 100) p.gameObject.SendMessage("HIT");

        Assert.Equal(12, p._cmbType);
        float knifeExp = PlayerStats.instance.CurrentExperiences[12];
        // The knife's share of the boar's HP in percent, the killing blow counted.
        Assert.Equal((int)(rex._knifeDmg * 100 / rex._bmaxHp), knifeExp);
        Assert.Equal(rex._experience, PlayerStats.instance.CurrentExperiences[19]);
        SentRequest sent = World.LastSent("_addCombatExp");
        Assert.Equal((long)knifeExp, System.Convert.ToInt64(sent.Attributes["_knifeAtkExp"]));
        Assert.Equal(long.Parse(boar.name), System.Convert.ToInt64(sent.Attributes["_objectNmb"]));
        Assert.False(rex._unitPanelTab.activeSelf);
        Assert.DoesNotContain(boar, p._enemiesData);

        StandInHost.RunSeconds(1.1f);
        Assert.True(boar != null && boar.activeSelf);
        Assert.True(boar.GetComponent<_rex>() == null);
        Assert.True(boar.GetComponentInChildren<_selectionScript>() == null);
    }

    // Bare hands at 50 combat exp: the boar's 60 give unarmed (10) exp and combat level 2 with its max HP at once.
    [Fact]
    public void E04_UnarmedKillLevelsUp()
    {
        World.Room(Save(("_COM", 50)));
        Player p = Player.instance;
        GameObject boar = Animal("Boar");
        Click(boar);
        StandBy(boar);
        Random.InitState(2);
        p._attackBasic();
        for (int hits = 0; !boar.GetComponent<_rex>()._inactive && hits < 100; hits++) p.gameObject.SendMessage("HIT");

        Assert.Equal(10, p._cmbType);
        Assert.True(PlayerStats.instance.CurrentExperiences[10] > 0);
        Assert.Equal((long)PlayerStats.instance.CurrentExperiences[10], System.Convert.ToInt64(World.LastSent("_addCombatExp").Attributes["_rawAtkExp"]));
        Assert.Equal(2, p._lv);
        Assert.Equal(130, p._maxHp);  // 10 x (10 + 2) + 5 x 2, was 115 at level 1
        Assert.Equal(130, p._currentUnitHealth);
    }

    [Fact]
    public void E05_SkillsAndEffects()
    {
        World.Room();
        Player p = Player.instance;
        GameObject strength = Object.FindObjectOfType<_skillsScript>().transform.Find("1").gameObject;
        int atk = p._atk;

        Object.FindObjectOfType<_skillsScript>()._applySkill(strength);
        StandInHost.RunFrames(2);
        Assert.Equal(atk + atk / 2, p._atk);
        Assert.NotNull(Icon(p._unitPanelTab, "Strength"));
        Assert.Equal("5", strength.GetComponentInChildren<Text>().text);
        Assert.False(strength.GetComponent<Button>().enabled);
        StandInHost.RunSeconds(5.1f);
        Assert.True(strength.GetComponent<Button>().enabled);
        Assert.Equal(atk + atk / 2, p._atk);
        StandInHost.RunSeconds(5.2f);
        Assert.Equal(atk, p._atk);
        Assert.Null(Icon(p._unitPanelTab, "Strength"));

        // Bleeding on the target: 0.1 HP a frame for 5 s, a debuff cursor on its panel meanwhile.
        GameObject boar = Animal("Boar");
        _rex rex = boar.GetComponent<_rex>();
        Click(boar);
        p._attackSkill(0);
        StandInHost.RunSeconds(1f);
        Assert.True(rex._unitPanelTab.GetComponent<_hostileCursorScript>()._leftPanel.GetComponentsInChildren<Image>().Length > 0);
        Assert.NotNull(Icon(rex._unitPanelTab, "Bleeding"));
        StandInHost.RunSeconds(5f);
        Assert.InRange(rex._currentUnitHealth, rex._maxHp - 25.5f, rex._maxHp - 24.5f);
        Assert.False(rex._underEffects);
        Assert.Empty(rex._unitPanelTab.GetComponent<_hostileCursorScript>()._leftPanel.GetComponentsInChildren<Image>());

        // The test-condition button (Crippled) slows the player through _naomiScript while its icon is up.
        Object.FindObjectOfType<_testCombat>()._applyCondition();
        StandInHost.RunFrames(2);
        Assert.Equal(3f, p.moveSpeed);
        Assert.Contains("Crippled", p._unitPanelTab.GetComponentsInChildren<Text>().Select(t => t.text));
        StandInHost.RunSeconds(3f);
        Assert.NotNull(Icon(p._unitPanelTab, "Crippled"));
        StandInHost.RunSeconds(1f);
        Assert.Equal(4f, p.moveSpeed);

        // A second skill pressed during strength's cooldown: one countdown still, strength's 5 s not cut short.
        _skillsScript skills = Object.FindObjectOfType<_skillsScript>();
        skills._applySkill(strength);
        StandInHost.RunSeconds(2.5f);
        skills._applySkill(skills.transform.Find("4").gameObject);
        StandInHost.RunSeconds(2f);
        Assert.False(strength.GetComponent<Button>().enabled);
        StandInHost.RunSeconds(1.1f);
        Assert.True(strength.GetComponent<Button>().enabled);

        // Strength and regeneration begun in one frame at full health, strength passed again: the player stays at its
        // maximum, and each effect ends in its time, none left on.
        StandInHost.RunSeconds(10f);
        p._passEffect(1);
        p._passEffect(4);
        StandInHost.RunSeconds(1f);
        p._passEffect(1);
        StandInHost.RunSeconds(11f);
        Assert.Equal(p._maxHp, p._currentUnitHealth);
        Assert.Empty(p._currentstatus);
        Assert.Equal(atk, p._atk);
    }

    [Fact]
    public void E06_DeathAndRespawn()
    {
        GameObject boar = BoarInReach();
        Player p = Player.instance;
        for (int i = 0; i < 100 && !p._inactive; i++) boar.SendMessage("HIT");
        Assert.Equal(0, p._currentUnitHealth);
        Assert.True(p._inactive);
        Assert.True(p.animator.GetBool("DEATH"));
        StandInHost.RunFrames(1);
        Assert.Null(p.GetComponent<CapsuleCollider>());

        p.gameObject.SendMessage("_openDeathPanel");
        GUI_MANAGER gui = GUI_MANAGER.instance;
        Assert.True(gui._deathPanel.activeSelf);
        Assert.Equal("0:5:0", gui._deathTime.text);
        Assert.False(gui._returnBtn.GetComponent<Button>().enabled);
        Assert.NotNull(World.LastSent("_setDeath"));
        StandInHost.RunSeconds(1f);
        Assert.Equal("0:4:59", gui._deathTime.text);
        // The animation event comes again (the clip loops): no second death is recorded, the countdown runs on.
        p.gameObject.SendMessage("_openDeathPanel");
        Assert.Equal(1, Sent("_setDeath"));
        Assert.Equal("0:4:59", gui._deathTime.text);

        // The rest of the five minutes in longer frames.
        StandInHost.FrameTime = 0.5f;
        try { StandInHost.RunSeconds(300f); } finally { StandInHost.FrameTime = 0.02f; }
        Assert.True(gui._returnBtn.GetComponent<Button>().enabled);
        Assert.Equal("", gui._deathTime.text);
        Assert.False(p._inactiveGO.activeSelf);

        gui._respawn();
        StandInHost.RunFrames(2);
        Assert.NotNull(World.LastSent("_respawn"));
        Assert.NotSame(p, Player.instance);
        Assert.False(Player.instance._inactive);
        Assert.Equal(Player.instance._maxHp, Player.instance._currentUnitHealth);
        Assert.False(GUI_MANAGER.instance._deathPanel.activeSelf);
        Assert.Equal("_11", GameSparksManager.instance._currentPosition);
    }

    // Bleeding, passed on by the game's effect code, finishes a bitten player: a death as by a bite, the boar sent home.
    [Fact]
    public void E06_DeathByBleeding()
    {
        GameObject boar = BoarInReach();
        Player p = Player.instance;
        while (p._currentUnitHealth > 20) boar.SendMessage("HIT");
        Assert.False(p._inactive);
        p._passEffect(0);
        StandInHost.RunSeconds(5f);
        Assert.True(p._inactive);
        Assert.Equal(0, p._currentUnitHealth);
        Assert.Equal(0, p._unitHealthSlider.value);
        Assert.True(boar.GetComponent<_rex>().Reset);
    }

    [Fact]
    public void E06_DeadPlayerEntersRoom()
    {
        World.Map(Save(("_DEATH", ServerData.Now() - 60000)));
        StandInHost.RunFrames(3);

        Assert.Equal(Scenes.Room, StandInHost.CurrentScene);
        GUI_MANAGER gui = GUI_MANAGER.instance;
        Assert.True(gui._deathPanel.activeSelf);
        Assert.False(gui._returnBtn.GetComponent<Button>().enabled);
        Assert.True(Player.instance._inactive);
        Assert.True(Player.instance.animator.GetBool("DEATH"));
        Assert.InRange(Player.instance._inactiveGO.GetComponent<_inactiveScript>()._deathTime, 235f, 240f);
        Assert.StartsWith("0:3:5", gui._deathTime.text);
    }

    [Fact]
    public void E07_EnemyPanels()
    {
        World.Room();
        _rex boar = Animal("Boar").GetComponent<_rex>(), wolf = Animal("Wolf").GetComponent<_rex>();
        string[] texts = boar._unitPanelTab.GetComponentsInChildren<Text>().Select(t => t.text).ToArray();
        Assert.Equal(new[] { "baby Boar", "LV " + boar._lv, boar._maxHp.ToString() }, texts.Take(3));
        Assert.True(boar._tameable.gameObject.activeSelf);
        Assert.Equal("adult Wolf", wolf._unitNameText.text);
        Assert.False(wolf._tameable.gameObject.activeSelf);

        // Regeneration (0.2 a frame) shows two buff cursors on the wolf's panel, none when it ends.
        Click(wolf.gameObject);
        Player.instance._attackSkill(4);
        StandInHost.RunFrames(2);
        _hostileCursorScript cursors = wolf._unitPanelTab.GetComponent<_hostileCursorScript>();
        Assert.Equal(2, cursors._rightPanel.GetComponentsInChildren<Image>().Length);
        Assert.Empty(cursors._leftPanel.GetComponentsInChildren<Image>());
        StandInHost.RunSeconds(5f);
        Assert.Empty(cursors._rightPanel.GetComponentsInChildren<Image>());
        // The wolf was at full health: it stays at its maximum.
        Assert.Equal(wolf._maxHp, wolf._currentUnitHealth);

        // Bleeding and regeneration begun in one frame, bleeding passed again: each ends in its time, none left on.
        Player.instance._attackSkill(0);
        Player.instance._attackSkill(4);
        StandInHost.RunSeconds(1f);
        Player.instance._attackSkill(0);
        StandInHost.RunSeconds(6f);
        Assert.Empty(wolf._currentstatus);
        Assert.False(wolf._underEffects);
    }

    [Fact]
    public void F01_Tame()
    {
        World.Room(Save(("Inventory", "Wild Berries,3")));
        Player p = Player.instance;
        GameObject boar = Animal("Boar");
        Click(boar);
        StandBy(boar);
        // The first attempt fails: a berry gone, a failure pop-up, the boar stays wild.
        QuickButton("Wild Berries")._useItem();
        Assert.True(p._tamingTAB.activeSelf);
        Random.InitState(2);
        StandInHost.RunSeconds(p._tamingSpeed + 0.1f);
        Assert.True(_itemsPopUpController.instance._failureTaming.activeSelf);
        Assert.Null(p._pet);
        Assert.Equal(2, Inventory_Script.Instance.inventorySlots[0].Items.Count);

        StandInHost.RunSeconds(1f);
        QuickButton("Wild Berries")._useItem();
        Random.InitState(1);
        StandInHost.RunSeconds(p._tamingSpeed + 0.1f);
        Assert.True(_itemsPopUpController.instance._successTaming.activeSelf);
        Assert.False(p._tamingTAB.activeSelf);
        Assert.Same(boar, p._pet);
        Assert.Equal("Pet", boar.tag);
        AI pet = boar.GetComponent<AI>();
        _spawningScript._Animals kind = _spawningScript.instance._animals.First(a => a._Name == "Boar Card");
        Assert.Equal("Boar", boar.name);
        Assert.Equal(1, pet._lv);
        Assert.Equal(kind._baseStr + 1, pet._strength);
        Assert.Equal((int)(_statFormula.instance._maxHpAtt * (kind._baseVit + 1) + _statFormula.instance._maxHpLv), pet._maxHp);
        StandInHost.RunFrames(1);
        Assert.Null(boar.GetComponent<_rex>());
        Slot card = _equipmentScript.Instance._equipmentSlots[14];
        Assert.Equal("Boar Card", card.CurrentItem.Item.ItemName);
        Assert.Equal("Baby Boar ", card.GetComponent<_uniqueItem>()._gameName);
        Assert.Equal(pet._maxHp, card.GetComponent<_uniqueItem>()._currentHp);
        Assert.Equal("HP : " + pet._maxHp + "/" + pet._maxHp, _petScript.instance._healthText.text);
        Assert.Single(Inventory_Script.Instance.inventorySlots[0].Items);
        Assert.Contains("Boar Card", Saved("SAVEEQUIP"));
    }

    [Fact]
    public void F02_BringOutPet()
    {
        // 40700 exp: level 29, the first juvenile level, on the panel and on the pet.
        World.Room(PetSave(40700, 60));
        Player p = Player.instance;
        _petScript panel = _petScript.instance;
        GameObject pet = p._pet;
        AI ai = pet.GetComponent<AI>();
        Assert.Equal("Boar", pet.name);
        Assert.Equal("Pet", pet.tag);
        Assert.False(pet.activeSelf);
        Assert.Equal(60, ai._currentUnitHealth);
        Assert.Equal(_spawningScript.instance._animals.First(a => a._Name == "Boar Card")._baseStr + ai._lv, ai._strength);
        Assert.True(GUI_MANAGER.instance._petTab.activeSelf);
        Assert.Equal("Bonnie", panel._panelGameName.text);
        Assert.Equal("Boar Card", panel._cardName.text);
        Assert.Equal("Lv. 29", panel._level.text);
        Assert.Equal(29, ai._lv);
        Assert.Equal("HP : 60/" + ai._maxHp, panel._healthText.text);
        Assert.Equal("Wild Boar Juvenile Pet", panel._status.text);
        Assert.True(pet.GetComponent<_tierScript>()._Animals[1]._model[0].activeSelf);
        Assert.Equal(new Vector3(0.8f, 0.8f, 0.8f), pet.transform.localScale);
        Assert.Equal("exp : 40700  /  43500", panel._currentStateExp.text);

        // A card named "Boar Card II" holds the boar's name: its pet comes out too.
        World.Room(Save(("Equipment", new string(';', 14) + "Boar Card,1,Boar Card II,Bonnie,250,4,3,8,4,3,3,2,60")));
        Assert.Equal("Boar", Player.instance._pet.name);
        Assert.Equal(2, Player.instance._pet.GetComponent<AI>()._lv);

        // 500000 exp, past the level table's last threshold: the last level, an adult, all its exp kept.
        World.Room(PetSave(500000, 60));
        panel = _petScript.instance;
        Assert.Equal(98, Player.instance._pet.GetComponent<AI>()._lv);
        Assert.Equal("Lv. 98", panel._level.text);
        Assert.Equal("Wild Boar Adult Pet", panel._status.text);
        Assert.Equal("exp : 500000  /  485100", panel._currentStateExp.text);
    }

    [Fact]
    public void F03_CommandPet()
    {
        World.Room(PetSave(250, 60));
        Player p = Player.instance;
        _petScript ui = _petScript.instance;
        GameObject pet = p._pet;
        AI ai = pet.GetComponent<AI>();
        GameObject boar = Animal("Boar");
        p.transform.position = boar.transform.position + new Vector3(6, 0.13f, 0);

        p._petCall();
        Assert.True(pet.activeSelf);
        Assert.InRange(Apart(pet, p.gameObject), 1.9f, 2.1f);
        Assert.False(ui._summonBtn.GetComponent<Button>().enabled);
        StandInHost.RunFrames(2);
        Assert.True(ui._followBtn.GetComponent<Button>().enabled);
        Assert.True(ai._readyToGetExp);

        // Attack: the pet runs to the selected boar and bites.
        Click(boar);
        Assert.Same(boar, ai._attackTarget);
        Assert.True(ui._attackBtn.GetComponent<Button>().enabled);
        p._petAttack();
        StandInHost.RunSeconds(3f);
        Assert.True(Apart(pet, boar) < ai._attackDistance);
        Assert.True(pet.GetComponent<Animator>().GetBool("_attack"));
        _rex rex = boar.GetComponent<_rex>();
        Random.InitState(1);
        pet.SendMessage("HIT");
        Assert.True(rex._petDmg > 0);
        Assert.Equal(rex._maxHp - rex._petDmg, rex._currentUnitHealth);

        // Stop: it stays where it is while the player walks off.
        p._petStop();
        Vector3 stopped = pet.transform.position;
        p.transform.position += new Vector3(10, 0, 0);
        StandInHost.RunSeconds(1f);
        Assert.Equal(stopped, pet.transform.position);

        // Follow: it comes back to the player.
        p._petFollow();
        StandInHost.RunSeconds(8f);
        Assert.True(Apart(pet, p.gameObject) < ai._followDistance);

        // Recall: buttons grey, the pet runs off and is put away, then it can be summoned again.
        p._recallPet();
        Assert.False(ui._attackBtn.GetComponent<Button>().enabled);
        StandInHost.RunSeconds(3.1f);
        Assert.False(pet.activeSelf);
        Assert.True(ui._summonBtn.GetComponent<Button>().enabled);
    }

    [Fact]
    public void F04_PetHealth()
    {
        var save = PetSave(250, 60);
        save["Inventory"] = "Herbs,2;Wild Berries,2";
        World.Room(save);
        Player p = Player.instance;
        GameObject pet = p._pet, boar = Animal("Boar"), wolf = Animal("Wolf");
        AI ai = pet.GetComponent<AI>();
        _rex rex = boar.GetComponent<_rex>();
        p._petCall();
        StandInHost.RunFrames(2);

        // A critical bite: the boar's defence is taken off (seed 461: hit, crit).
        Click(boar);
        Random.InitState(461);
        Random.Range(0, 3); Random.Range(0, 100); Random.Range(0, 100);
        int bite = Random.Range(ai._critDmg * ai._atk - 2, ai._critDmg * ai._atk + 2) - rex._def;
        Random.InitState(461);
        pet.SendMessage("HIT");
        Assert.Equal(rex._maxHp - bite, rex._currentUnitHealth);

        // True damage on: a plain bite (seed 1: hit, no crit) takes off no defence, the player's neither.
        ai._trueDamage = true;
        Random.InitState(1);
        Random.Range(0, 3); Random.Range(0, 100); Random.Range(0, 100);
        int plain = Random.Range(ai._atk - 2, ai._atk + 2);
        Random.InitState(1);
        pet.SendMessage("HIT");
        Assert.Equal(rex._maxHp - bite - plain, rex._currentUnitHealth);

        // The wolf fights the pet until it drops.
        pet.SendMessage("OnTriggerEnter", wolf.GetComponent<BoxCollider>());
        Assert.Same(pet, wolf.GetComponent<_rex>()._rexTarget);
        wolf.SendMessage("HIT");
        Assert.True(ai._currentUnitHealth < 60);
        Assert.Equal((int)ai._currentUnitHealth, _equipmentScript.Instance._equipmentSlots[14].GetComponent<_uniqueItem>()._currentHp);
        Assert.Equal("HP " + ai._currentUnitHealth + " / " + ai._maxHp, _petScript.instance._healthText.text);
        // Bitten down to 20 HP, the bleeding that a bite passes finishes it.
        for (int i = 0; i < 50 && ai._currentUnitHealth > 20; i++) wolf.SendMessage("HIT");
        ai._passEffect(0);
        StandInHost.RunSeconds(5f);
        Assert.Equal(0, ai._currentUnitHealth);
        Assert.Equal(0, _equipmentScript.Instance._equipmentSlots[14].GetComponent<_uniqueItem>()._currentHp);
        Assert.True(pet.GetComponent<Animator>().GetBool("Death"));
        pet.SendMessage("_deathPlay");
        StandInHost.RunSeconds(1.5f);
        Assert.True(pet.activeSelf);

        // Herbs bring it back at a fifth of its health; berries feed it.
        Click(pet);
        Assert.True(ai._selection.activeSelf);
        QuickButton("Herbs")._useItem();
        Assert.Equal(ai._maxHp / 5, ai._currentUnitHealth);
        Assert.False(pet.GetComponent<Animator>().GetBool("Death"));
        Assert.Contains(",Boar Card,Bonnie,250,4,3,8,4,3,3,2," + ai._maxHp / 5, Saved("SAVEEQUIP"));
        StandInHost.RunSeconds(3.1f);
        QuickButton("Wild Berries")._useItem();
        Assert.Equal(ai._maxHp / 5 + 7, ai._currentUnitHealth);
        Assert.StartsWith("Herbs,1;Wild Berries,1;", Saved("SAVEINV"));
    }

    [Fact]
    public void F05_PetGrows()
    {
        World.Room(PetSave(40590, 60));
        Player p = Player.instance;
        GameObject pet = p._pet, wolf = Animal("Wolf");
        AI ai = pet.GetComponent<AI>();
        _tierScript tiers = pet.GetComponent<_tierScript>();
        p._petCall();
        StandInHost.RunFrames(2);
        Assert.Equal("Lv. 28", _petScript.instance._level.text);
        Assert.True(tiers._Animals[0]._model[0].activeSelf);

        // The player kills the wolf with the pet out: its 40 exp take the pet over 40600, to level 29.
        Click(wolf);
        StandBy(wolf);
        p._attackBasic();
        for (int i = 0; i < 200 && !wolf.GetComponent<_rex>()._inactive; i++) p.gameObject.SendMessage("HIT");

        Assert.Equal("Lv. 29", _petScript.instance._level.text);
        Assert.Equal(29, ai._lv);
        Assert.Equal(_spawningScript.instance._animals.First(a => a._Name == "Boar Card")._baseStr + 29, ai._strength);
        Assert.Equal(ai._maxHp, ai._currentUnitHealth);
        Assert.Equal("Wild Boar Juvenile Pet", _petScript.instance._status.text);
        Assert.False(tiers._Animals[0]._model[0].activeSelf);
        Assert.True(tiers._Animals[1]._model[0].activeSelf);
        Assert.Equal(new Vector3(0.8f, 0.8f, 0.8f), pet.transform.localScale);
        Assert.Equal(40630, _equipmentScript.Instance._equipmentSlots[14].GetComponent<_uniqueItem>()._exp);
        Assert.Contains("Boar Card,Bonnie,40630,", Saved("SAVEEQUIP"));
    }

    [Fact]
    public void F06_PetPanel()
    {
        World.Room(PetSave(250, 60));
        _petScript ui = _petScript.instance;

        ui._openPetPanel();
        Assert.True(ui._petPanel.activeSelf);
        // Species base (4,3,8,4,3,3,2) plus the level (2).
        Assert.Equal("6\n5\n10\n6\n5\n5\n4", ui._panelStats01.text);
        // The pet's own at level 2: max HP 10 x 10 + 5 x 2, defence 0.5 x 6 + 0.5 x 2.
        Assert.StartsWith("110\n4\n", ui._panelStats02.text);

        ui._inputField.text = "Rex";
        ui._setPetName();
        Assert.Equal("Rex", _equipmentScript.Instance._equipmentSlots[14].GetComponent<_uniqueItem>()._gameName);
        Assert.Equal("Rex", ui._panelGameName.text);
        Assert.Equal("Rex", ui._miniPanelGameName.text);
        Assert.Contains("Boar Card,Rex,250,", Saved("SAVEEQUIP"));

        ui._closePetPanel();
        Assert.False(ui._petPanel.activeSelf);
    }
}
