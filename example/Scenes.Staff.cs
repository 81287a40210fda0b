// The staff area (x = 600): the newspaper that hires, the helper for sale, the manager board, the
// repair that brings the repairman; the employee prefabs the network manager hands on.
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Networking;
using UnityEngine.UI;

public static partial class Scenes
{
    static partial void MakeStaffPrefabs()
    {
        npcPrefabs = new[] { Employee("NPC_0", true), Employee("NPC_1", true) };
        spawnPrefabs.AddRange(npcPrefabs);
        // The job customer's body, whose visibility Job_Npc waits on before it removes him.
        New<SkinnedMeshRenderer>("Body", jobPrefab.transform.Find("Npc"));
    }

    // An employee: walks by its agent, shows its name on a label, wears a look chosen by a seed.
    static GameObject Employee(string name, bool prefab)
    {
        GameObject go = New(name);
        if (prefab) Host.MakePrefab(go);
        go.AddComponent<NetworkIdentity>();
        go.AddComponent<NavMeshAgent>();
        go.AddComponent<Animator>();
        ControllableCharacter c = go.AddComponent<ControllableCharacter>();
        c.isBuyed = prefab;
        c.label = New<Text>("Label", go.transform);
        Dress(go.AddComponent<CustomizableCharacter>(), go.transform);
        return go;
    }

    static partial void BuildStaff()
    {
        At(game.aiSpawnPosition.transform, 600, 0, 10);
        // The colours an employee paints a car on the lift with.
        game.vehicleColors = new[] { Color.red, Color.blue, Color.black };

        At(Local<Interactable_Newspaper>("Newspaper").transform, 600, 1, 0);
        GameObject paper = Hidden("NewspaperPanel", canvas);
        paper.AddComponent<Animator>();
        Newspaper_Panel panel = paper.AddComponent<Newspaper_Panel>();
        New<Button>("Hire", paper.transform).onClick.AddListener(panel.Hire);
        ui.newsPaperObject = paper;
        // The paper's job title, headlines and stories: texts that the day's keys localize.
        foreach (System.Reflection.FieldInfo f in typeof(UIManager).GetFields())
            if (f.GetValue(ui) is LocalizedText story)
            {
                story.transform.SetParent(paper.transform, false);
                story.gameObject.AddComponent<Text>();
            }

        GameObject helper = Employee("Helper", false);
        helper.layer = Interactable;
        helper.AddComponent<BoxCollider>();
        helper.AddComponent<Outline>();
        helper.AddComponent<NpcBuyer>();

        ManagerBoard board = Hidden("ManagerBoard", canvas).AddComponent<ManagerBoard>();
        board.content = New("Content", board.transform).transform;
        board.item = Hidden("Employee", board.content);
        Employee_UI row = board.item.AddComponent<Employee_UI>();
        Fill(row);
        New<Button>("Bounty", row.transform).onClick.AddListener(row.GiveBounty);
        New<Button>("Fire", row.transform).onClick.AddListener(row.Fire);
        New<Button>("Fuel", row.transform).onClick.AddListener(row.ChangeAiFuelRole);
        New<Button>("Wash", row.transform).onClick.AddListener(row.ChangeAiWashRole);
        New<Button>("Lift", row.transform).onClick.AddListener(row.ChangeAiLiftRole);
        New<Button>("Market", row.transform).onClick.AddListener(row.ChangeAiMarketRole);
        New<Button>("Close", board.transform).onClick.AddListener(() => board.gameObject.SetActive(false));
        ManagerBoard_Toggle toggle = Net<ManagerBoard_Toggle>("ManagerBoardToggle");
        toggle.unityEvent.AddListener(() => board.gameObject.SetActive(true));
        At(toggle.transform, 605, 1.5f, 0);

        // A broken wall whose repair, once bought, brings the repairman; he fades the damage out.
        Transform damage = At(New<MeshRenderer>("Damage").transform, 610, 1, 0);
        GameObject repair = New("Repair", damage);
        repair.layer = Interactable;
        repair.AddComponent<NetworkIdentity>();
        repair.AddComponent<BoxCollider>();
        repair.AddComponent<Outline>();
        Repairable repairable = repair.AddComponent<Repairable>();
        repairable.cost = 50;
        repairable.repairMan = Hidden("RepairMan", null).AddComponent<RepairMan>();
        repairable.repairMan.gameObject.AddComponent<Animator>();
        At(repairable.repairMan.transform, 611, 0, 0);
    }
}
