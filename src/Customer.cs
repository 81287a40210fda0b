/*
 * Runs a networked shop customer, mostly on the server. It either steps out of a vehicle
 * (OnExitAnimationComplete) or is activated in place (OnStartup), and walks by nav agent to the
 * cash register or the toilet. At the register it claims CashRegister.instance.curCustomer, one
 * customer at a time, and takes random items from a stocked stall. It then shows the discounted
 * total and waits for currentUnityEvent before leaving by car or on foot. It may detour to a
 * coffee chair, and a thief may steal cash while waiting. OnRagdoll settles reputation and cash
 * when the customer is knocked down.
 */
#pragma warning disable 618

using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;

public class Customer : Character {
    bool isInFrontOfCash;
    /// <summary>
    /// Invoked to release a customer waiting at the register. OnReachCash replaces it with a fresh
    /// event and hands it to WaitFor along with the walk-away route; OnRagdoll and the theft branch
    /// in Update also invoke it.
    /// </summary>
    public UnityEvent currentUnityEvent;
    /// <summary>
    /// Car that brought the customer. InvokeToReset and JumpToCar check it for null before use.
    /// </summary>
    public Vehicle myVehicle;
    /// <summary>
    /// Rolled on the server in OnStartServer; decides the theft branch in Update and the outcome in
    /// OnRagdoll.
    /// </summary>
    public bool isThief;
    /// <summary>
    /// Cash removed by a theft in Update; OnRagdoll pays it back when a thief who stole is knocked
    /// down.
    /// </summary>
    float stealedCashAmount;
    /// <summary>
    /// Time.time when items were taken at the register; the theft or fire roll in Update waits 10
    /// seconds after this.
    /// </summary>
    float reachTimeToTheCashRegister;

    [HideInInspector]
    public bool isInMarket;

    [HideInInspector]
    public bool vehiclessCustomer;

    [HideInInspector]
    public GameObject handCoffeeObject;

    /// <summary>
    /// Chooses the cash register route (true) or the toilet route (false) in
    /// OnExitAnimationComplete.
    /// </summary>
    public bool goToMarket;
    /// <summary>
    /// itemOffset grows by 0.25 on z for each item taken, so items line up at the buy position; the
    /// third item lands at +0.5 z.
    /// </summary>
    Vector3 baseLocalPos, itemOffset;
    Quaternion baseLocalRot;

    /// <summary>
    /// Picks uniformly among stalls holding at least one item, since Random.Range with int bounds
    /// excludes the upper bound. Returns null when no stall has stock.
    /// </summary>
    MarketStall GetMarketStall() {
        MarketStall[] stalls = GameObject.FindObjectsOfType<MarketStall>();
        List<MarketStall> stockedStalls = new List<MarketStall>();

        foreach (MarketStall stall in stalls) {
            if (stall.marketObjects.Count > 0) {
                stockedStalls.Add(stall);
            }
        }
        if (stockedStalls.Count > 0) {
            return stockedStalls[Random.Range(0, stockedStalls.Count)];
        } else {
            return null;
        }
    }

    [HideInInspector]
    public Animator animator;

    public bool isPolice;

    /// <summary>
    /// Makes the theft or fire roll in Update happen at most once per customer.
    /// </summary>
    bool isThiefActionCompleted;
    /// <summary>
    /// Last Walk value sent to the animator, so the network call happens only when the state
    /// changes.
    /// </summary>
    bool walk;

    [HideInInspector]
    public bool coffeeReached;

    public TextMesh chatText;

    /// <summary>
    /// isAwaked stays false so Update does nothing until OnStartup or OnExitAnimationComplete wakes
    /// the customer.
    /// </summary>
    public override void Awake() {
        base.Awake();

        animator = GetComponent<Animator>();
        isAwaked = false;
    }

    /// <summary>
    /// Random.Range(0, 10) &lt; 5 matches 0 to 4, so half of customers are thieves; police are
    /// never thieves. The result is passed to CustomerThiefState with this netId.
    /// </summary>
    public override void OnStartServer() {
        isThief = Random.Range(0, 10) < 5;
        if (isPolice) {
            isThief = false;
        }

        GameManager.instance.networkPlayer.CustomerThiefState(netId, isThief);
    }

    [HideInInspector]
    public bool throwed;

    [HideInInspector]
    public bool angry;

    /// <summary>
    /// Maps each taken item to its price after the item's multiplier; TextUpdate applies the
    /// discount only when showing the total.
    /// </summary>
    public Dictionary<GameObject, float> buyObjects = new Dictionary<GameObject, float>();

    /// <summary>
    /// The animator check makes this run once per knockdown. It stops sync, agent and animator and
    /// makes the rigidbodies dynamic. On the server it settles the outcome: a thief who stole
    /// returns the cash with +5 reputation. Any other knockdown costs 10 reputation, and knocking
    /// down police also costs 500 cash.
    /// </summary>
    public void OnRagdoll() {
        if (!animator.enabled) {
            return;
        }
        isAwaked = false;
        GetComponent<Smooth.SmoothSync>().enabled = false;
        agent.enabled = false;
        animator.enabled = false;
        ChangeColliderState(true);
        if (isServer) {
            if (isThief) {
                if (stealedCashAmount > 0) {
                    GameManager.instance.networkPlayer.OnAddCash(stealedCashAmount);
                    GameManager.instance.networkPlayer.OnReputationAdd(5);

                    NotificationController.instance.SendNotification(LocalizationManager.instance.GetLocalizedTextWithKey("Notification_ThiefHunterHeader"), LocalizationManager.instance.GetLocalizedTextWithKey("Notification_ThiefHunter"));

                    AchievementManager.instance.AddStat("stat_thiefCaughtCount");
                } else {
                    NotificationController.instance.SendNotification(LocalizationManager.instance.GetLocalizedTextWithKey("Notification_PunkHeader"), LocalizationManager.instance.GetLocalizedTextWithKey("Notification_Punk"));
                    GameManager.instance.networkPlayer.OnReputationAdd(-10);
                }
            } else {
                NotificationController.instance.SendNotification(LocalizationManager.instance.GetLocalizedTextWithKey("Notification_PunkHeader"), LocalizationManager.instance.GetLocalizedTextWithKey("Notification_Punk"));
                GameManager.instance.networkPlayer.OnReputationAdd(-10);
                if (isPolice) {
                    GameManager.instance.networkPlayer.OnAddCash(-500);
                }
            }
            // A customer still at the register loses its items and frees the register, so the next
            // customer's WaitForCash loop can proceed.
            if (isInMarket) {
                foreach (KeyValuePair<GameObject, float> pair in buyObjects) {
                    GameManager.instance.networkPlayer.DestroyGameObject(pair.Key);
                }
                isInMarket = false;
                currentUnityEvent.Invoke();
                CashRegister.instance.curCustomer = null;
                CashRegister.instance.text.text = "";
                CashRegister.instance.attachedCharacter = null;
            }
            if (myVehicle) {
                myVehicle.waitForCustomer = false;
            }
            // The ragdoll stays in the scene for 15 seconds before the server destroys it.
            Invoke("DestroyAfterSeconds", 15f);
        }
    }
    void DestroyAfterSeconds() {
        NetworkServer.Destroy(gameObject);
    }

    /// <summary>
    /// Zeroes the local position, which is the seat offset inside the vehicle, and keeps the local
    /// rotation for OnEnterAnimationComplete. Colliders stay off across the network while riding.
    /// </summary>
    void Start() {
        transform.localPosition = Vector3.zero;
        baseLocalPos = transform.localPosition;
        baseLocalRot = transform.localRotation;
        if (GameManager.instance && GameManager.instance.networkPlayer) {
            GameManager.instance.networkPlayer.ChangeColliderState(netId, false);
        }
    }

    /// <summary>
    /// Plays the exit animation and unparents from the car, keeping the world position;
    /// OnExitAnimationComplete continues the route.
    /// </summary>
    public void OnCarReachedToDestination() {
        GameManager.instance.networkPlayer.AnimationUpdateTriggerForCustomer(netId, "OnExit");
        transform.SetParent(null, true);
    }

    /// <summary>
    /// Server only. It wakes the customer, sends it to the register or the toilet depending on
    /// goToMarket, and turns on the agent and colliders.
    /// </summary>
    public void OnExitAnimationComplete() {
        if (!isServer) {
            return;
        }
        isAwaked = true;
        if (goToMarket) {
            targetPos = CustomerManager.instance.customerBuyPositionTransform.position;
            MoveTo(targetPos, () => { OnReachCash(); });
        } else {
            targetPos = GameManager.instance.toiletPositionTransform.position;
            MoveTo(targetPos, () => { OnReachToilet(); });
        }
        agent.enabled = true;
        GameManager.instance.networkPlayer.ChangeColliderState(netId, true);
    }

    /// <summary>
    /// Server-side wake-up without a destination: it enables agent and colliders but sets no
    /// target.
    /// </summary>
    public void OnStartup() {
        if (!isServer) {
            return;
        }
        isAwaked = true;
        agent.enabled = true;
        GameManager.instance.networkPlayer.ChangeColliderState(netId, true);
    }

    /// <summary>
    /// true gives ragdoll physics (dynamic bodies, colliders on); false makes bodies kinematic with
    /// colliders off.
    /// </summary>
    public void ChangeColliderState(bool newState) {
        foreach (Rigidbody rg in GetComponentsInChildren<Rigidbody>()) {
            rg.isKinematic = !newState;
            rg.GetComponent<Collider>().enabled = newState;
        }
    }
    /// <summary>
    /// Server side, awake customers only. It syncs the Walk flag from the agent. While the
    /// bodyguard is inactive, it runs one roll 10 seconds after reaching the register.
    /// </summary>
    public override void Update() {
        base.Update();
        if (isServer) {
            if (isAwaked) {
                bool isWalking = agent.isActiveAndEnabled && !agent.isStopped;
                if (isWalking != walk) {
                    walk = isWalking;
                    GameManager.instance.networkPlayer.AnimationUpdateBoolForAnimator(netId, "Walk", walk);
                }

                if (!GameManager.instance.marketBodyguardObject.activeSelf) {
                    if (isInMarket && Time.time > reachTimeToTheCashRegister + 10 && !isThiefActionCompleted) {
                        isThiefActionCompleted = true;
                        // Random.Range(0, 10) > 5 matches 6 to 9, a 40% chance. The amount is
                        // capped at 10; with more than 40 cash a roll of 23.7 steals 10, and a
                        // roll of 7.2 steals 7.2.
                        if (isThief && GameManager.instance.cashAmount > 40) {
                            if (Random.Range(0, 10) > 5) {
                                stealedCashAmount = Mathf.Min(Random.Range(5f, GameManager.instance.cashAmount), 10f);
                                GameManager.instance.networkPlayer.OnAddCash(-stealedCashAmount);
                                // The stolen-from register is cleared exactly as in OnRagdoll:
                                // items destroyed, waiting released, register freed.
                                foreach (KeyValuePair<GameObject, float> pair in buyObjects) {
                                    GameManager.instance.networkPlayer.DestroyGameObject(pair.Key);
                                }
                                isInMarket = false;
                                currentUnityEvent.Invoke();
                                CashRegister.instance.curCustomer = null;
                                CashRegister.instance.text.text = "";
                                CashRegister.instance.attachedCharacter = null;

                                NotificationController.instance.SendNotification(LocalizationManager.instance.GetLocalizedTextWithKey("Notification_ThiefHeader"), LocalizationManager.instance.GetLocalizedTextWithKey("Notification_Thief"));

                                return;
                            }
                        } else if (Random.Range(0, 10) > 6 && Time.timeSinceLevelLoad > 400) {
                            FireManager.instance.OnFire();
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Polls every frame while another customer holds the register, then retries OnReachCash, which
    /// claims it.
    /// </summary>
    IEnumerator WaitForCash() {
        while (CashRegister.instance.curCustomer && CashRegister.instance.curCustomer != this) {
            yield return null;
        }
        OnReachCash();
    }

    /// <summary>
    /// Claims the register or queues via WaitForCash. While the claim holds, the total shown is
    /// this customer's.
    /// </summary>
    void OnReachCash() {
        if (CashRegister.instance.curCustomer && CashRegister.instance.curCustomer != this) {
            StartCoroutine(WaitForCash());
            return;
        }
        CashRegister.instance.curCustomer = this;
        CashRegister.instance.text.text = "";

        bool isSoilExist = false;
        for (int i = 0; i < GameManager.instance.soilObjects.Length; i++) {
            if (GameManager.instance.soilObjects[i].activeSelf) {
                isSoilExist = true;
                break;
            }
        }

        MarketStall stall = GetMarketStall();
        // A dirty floor costs 2 reputation half the time (0 to 4). Otherwise, with a 30% chance (7
        // to 9) and no cleaner, this customer dirties the first clean soil spot.
        if (isSoilExist && Random.Range(0, 10) <= 4) {
            GameManager.instance.networkPlayer.OnReputationAdd(-2);
            NotificationController.instance.SendNotification("Bad Reputation", "Ground is dirty");
        } else if (Random.Range(0, 10) >= 7 && !GameManager.instance.marketCleanerObject.activeSelf) {
            for (int i = 0; i < GameManager.instance.soilObjects.Length; i++) {
                if (!GameManager.instance.soilObjects[i].activeSelf) {
                    GameManager.instance.soilObjects[i].SetActive(true);
                    GameManager.instance.networkPlayer.ChangeSoilStateWithIndex(i, true);
                    break;
                }
            }
        }

        if (stall != null) {
            isInMarket = true;
            reachTimeToTheCashRegister = Time.time;

            bool isAngry = false;
            bool isHappy = false;

            int limit = 0;
            // Takes between 1 and min(stock, 4) items: with 2 in stock Range(1, 3) gives 1 or 2;
            // with 10 in stock it gives 1 to 4.
            int transferAmount = Random.Range(1, Mathf.Min(stall.marketObjects.Count + 1, 5));
            for (int i = 0; i < transferAmount; i++) {
                if (limit < transferAmount) {
                    int rnd = Random.Range(0, stall.marketObjects.Count);
                    // Each item is removed from the stall right after being picked, so the same
                    // item is not taken twice.
                    KeyValuePair<GameObject, float> pair = stall.marketObjects.ElementAt(rnd);//random object

                    // A destroyed item fails this Unity null check and is skipped, but it still
                    // counts toward transferAmount.
                    if (pair.Key) {
                        Vector3 newPos = CustomerManager.instance.buyObjectsPositionTransform.position + itemOffset;
                        stall.marketObjects.Remove(pair.Key);
                        stall.RemovePosition(pair.Key.transform.position);
                        pair.Key.transform.position = newPos;
                        GameManager.instance.networkPlayer.MoveObject(pair.Key.GetComponent<NetworkIdentity>().netId, newPos, true);

                        // Items not named below keep multiplier 1. For each named item, a
                        // multiplier above 1.25 gives a 40% chance of anger and one below 0.9 a
                        // 40% chance of happiness. Neither is rolled again once true. The matching
                        // in-market counter also drops.
                        float priceMultiplier = 1;
                        switch (pair.Key.GetComponent<Carriable>().itemName) {
                            case "Snack":
                                priceMultiplier = GameManager.instance.snackPriceMultiplier;
                                GameManager.instance.inMarketSnackCount--;
                                if (priceMultiplier > 1.25f && !isAngry) {
                                    isAngry = Random.Range(0, 10) > 5;
                                } else if (priceMultiplier < 0.9f && !isHappy) {
                                    isHappy = Random.Range(0, 10) > 5;
                                }
                                break;
                            case "Ice Cream":
                                priceMultiplier = GameManager.instance.iceCreamPriceMultiplier;
                                GameManager.instance.inMarketIceCreamCount--;
                                if (priceMultiplier > 1.25f && !isAngry) {
                                    isAngry = Random.Range(0, 10) > 5;
                                } else if (priceMultiplier < 0.9f && !isHappy) {
                                    isHappy = Random.Range(0, 10) > 5;
                                }
                                break;
                            case "Soda":
                                priceMultiplier = GameManager.instance.sodaPriceMultiplier;
                                GameManager.instance.inMarketSodaCount--;
                                if (priceMultiplier > 1.25f && !isAngry) {
                                    isAngry = Random.Range(0, 10) > 5;
                                } else if (priceMultiplier < 0.9f && !isHappy) {
                                    isHappy = Random.Range(0, 10) > 5;
                                }
                                break;
                            case "Beer":
                                GameManager.instance.inMarketBeerCount--;
                                priceMultiplier = GameManager.instance.beerPriceMultiplier;
                                if (priceMultiplier > 1.25f && !isAngry) {
                                    isAngry = Random.Range(0, 10) > 5;
                                } else if (priceMultiplier < 0.9f && !isHappy) {
                                    isHappy = Random.Range(0, 10) > 5;
                                }
                                break;
                            case "Cigarette":
                                GameManager.instance.inMarketCigaretteCount--;
                                priceMultiplier = GameManager.instance.cigarettePriceMultiplier;
                                if (priceMultiplier > 1.25f && !isAngry) {
                                    isAngry = Random.Range(0, 10) > 5;
                                } else if (priceMultiplier < 0.9f && !isHappy) {
                                    isHappy = Random.Range(0, 10) > 5;
                                }
                                break;
                            case "Sardine":
                                GameManager.instance.inMarketSardineCount--;
                                priceMultiplier = GameManager.instance.sardinePriceMultiplier;
                                if (priceMultiplier > 1.25f && !isAngry) {
                                    isAngry = Random.Range(0, 10) > 5;
                                } else if (priceMultiplier < 0.9f && !isHappy) {
                                    isHappy = Random.Range(0, 10) > 5;
                                }
                                break;
                            default:
                                break;
                        }

                        buyObjects.Add(pair.Key, pair.Value * priceMultiplier);
                        GameManager.instance.totalSellAmount++;
                        GameManager.instance.networkPlayer.SendMarketDataToEveryone();

                        itemOffset += new Vector3(0, 0, 0.25f);
                    }
                    limit++;
                }
            }
            // Anger wins over happiness: at most one reputation change of -1 or +1 per visit.
            if (isAngry) {
                GameManager.instance.networkPlayer.OnReputationAdd(-1);
                NotificationController.instance.SendNotification("Angry Customers", "Prices are so high that people get angry.");
            } else if (isHappy) {
                GameManager.instance.networkPlayer.OnReputationAdd(1);
                NotificationController.instance.SendNotification("Happy Customers", "Prices are low so people get happy <3");
            }

            TextUpdate();

            // rand is 1 with a 40% chance. Coffee needs a bought machine and a free chair;
            // InvokeToCoffee checks both again after one second.
            int rand = Random.Range(0, 10) > 5 ? 1 : 0;
            Buy_Chair buyChair = IsAnyChairEmpty();
            if (rand == 1 && Buy_CoffeeMachine.instance.isBuyed && buyChair != null) {
                Invoke("InvokeToCoffee", 1f);
            } else {
                // A new event each visit. The customer waits for it, then walks to its car or to
                // the spawner end point.
                currentUnityEvent = new UnityEvent();
                if (!vehiclessCustomer) {
                    WaitFor(currentUnityEvent, () => {
                        MoveTo(myVehicle.customerGetInPositionTransform.position, () => { JumpToCar(); });
                    });
                } else {
                    WaitFor(currentUnityEvent, () => {
                        MoveTo(WalkerCustomerSpawner.instance.endPositionTransform.position, () => {
                            NetworkServer.Destroy(gameObject);
                        });
                    });
                }
            }
        } else {
            // Nothing in stock: the register is freed at once and the customer leaves after one
            // second.
            CashRegister.instance.curCustomer = null;
            CashRegister.instance.attachedCharacter = null;

            Invoke("InvokeToReset", 1f);
        }
    }

    /// <summary>
    /// Only counts when the customer is within 5 units of the toilet point and any player is within
    /// 5 units of the customer.
    /// </summary>
    bool IsPlayerNearby() {
        if (Vector3.Distance(transform.position, GameManager.instance.toiletPositionTransform.position) < 5f) {
            foreach (NetworkPlayer np in GameManager.instance.networkPlayers) {
                if (Vector3.Distance(transform.position, np.transform.position) <= 5f) {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Without a cleaner, a random toilet gets dirty and 70% of the time (3 to 9) a soil spot
    /// appears. A nearby player costs 10 reputation and shows a chat bubble. The customer then goes
    /// for coffee after 3 seconds or leaves after 5.
    /// </summary>
    void OnReachToilet() {
        SoundManager.instance.PlaySound(SoundType.ToiletFlush, transform.position);

        if (!GameManager.instance.marketCleanerObject.activeSelf) {
            GameManager.instance.networkPlayer.SetToiletToDirty(Random.Range(0, GameManager.instance.toilets.Length), true);

            if (Random.Range(0, 10) >= 3) {
                for (int i = 0; i < GameManager.instance.soilObjects.Length; i++) {
                    if (!GameManager.instance.soilObjects[i].activeSelf) {
                        GameManager.instance.soilObjects[i].SetActive(true);
                        GameManager.instance.networkPlayer.ChangeSoilStateWithIndex(i, true);
                        break;
                    }
                }
            }
        }

        if (IsPlayerNearby() && chatText) {
            GameManager.instance.networkPlayer.OnReputationAdd(-10);
            chatText.text = LocalizationManager.instance.GetLocalizedTextWithKey("Talk_Alone");
            chatText.gameObject.SetActive(true);
            StartCoroutine(ChatTracking());
        }

        Buy_Chair buyChair = IsAnyChairEmpty();
        if (Buy_CoffeeMachine.instance.isBuyed && buyChair != null) {
            Invoke("InvokeToCoffee", 3);
        } else {
            Invoke("InvokeToReset", 5f);
        }
    }

    /// <summary>
    /// Goes to the nearest restaurant chair, or leaves when GetNearest finds none.
    /// </summary>
    public void GoToRestaurant() {
        Buy_RestaurantChair chair = Buy_RestaurantChair.GetNearest(transform.position);
        if (chair != null) {
            MoveTo(chair.transform.position, () => { OnReachChair(chair); });
        } else {
            InvokeToResetRestaurant();
        }
    }

    /// <summary>
    /// Rechecks the machine and a chair, since a chair may have been taken during the Invoke delay.
    /// </summary>
    void InvokeToCoffee() {
        Buy_Chair buyChair = IsAnyChairEmpty();
        if (Buy_CoffeeMachine.instance.isBuyed && buyChair != null) {
            MoveTo(buyChair.transform.position, () => { OnReachChair(buyChair); });
        } else {
            InvokeToReset();
        }
    }

    /// <summary>
    /// Hands the customer to OnCustomerWantsCoffee only if the chair is still free and coffee was
    /// not already reached; otherwise leaves after one second.
    /// </summary>
    void OnReachChair(Buy_Chair buy_Chair) {
        if (!buy_Chair.havePlayer && !coffeeReached) {
            GameManager.instance.networkPlayer.OnCustomerWantsCoffee(netId, buy_Chair.netId);
        } else {
            Invoke("InvokeToReset", 1f);
        }
    }

    /// <summary>
    /// If another customer took the chair, it retries GoToRestaurant after one second while any
    /// chair is empty, otherwise it leaves.
    /// </summary>
    void OnReachChair(Buy_RestaurantChair buy_Chair) {
        if (buy_Chair.customer) {
            if (Buy_RestaurantChair.HasEmpty()) {
                Invoke("GoToRestaurant", 1f);
            } else {
                Invoke("InvokeToResetRestaurant", 1f);
            }
        } else {
            GameManager.instance.networkPlayer.OnCustomerWantsFood(netId, buy_Chair.netId);
        }
    }

    public void OnExitFromChair() {
        Invoke("InvokeToReset", 1f);
    }

    public void OnExitFromChairRestaurant() {
        Invoke("InvokeToResetRestaurant", 1f);
    }

    /// <summary>
    /// Returns the first bought, unoccupied chair in FindObjectsOfType order, or null.
    /// </summary>
    Buy_Chair IsAnyChairEmpty() {
        Buy_Chair[] chairs = GameObject.FindObjectsOfType<Buy_Chair>();

        foreach (Buy_Chair chair in chairs) {
            if (chair.isBuyed && !chair.havePlayer) {
                return chair;
            }
        }
        return null;
    }

    /// <summary>
    /// Turns the bubble's parent toward the local player's camera each frame for about 3 seconds,
    /// then hides the bubble.
    /// </summary>
    IEnumerator ChatTracking() {
        float t = 0;
        while (t < 3) {
            t += Time.deltaTime;

            chatText.transform.parent.LookAt(GameManager.instance.networkPlayer.myCamera.transform);
            yield return new WaitForEndOfFrame();
        }
        chatText.gameObject.SetActive(false);
    }
    /// <summary>
    /// Sums prices minus the percent discount. Items at 4.0 and 6.0 with curDiscount 25 give 3.0 +
    /// 4.5 = "7.5$", which is also sent to other players.
    /// </summary>
    void TextUpdate() {
        float result = 0;
        foreach (KeyValuePair<GameObject, float> pair in buyObjects) {
            float price = pair.Value;
            if (DiscountManager.curDiscount > 0) {
                price -= price * DiscountManager.curDiscount / 100f;
            }
            result += price;
        }
        CashRegister.instance.text.text = result.ToString("F1") + "$";
        GameManager.instance.networkPlayer.UpdateCashRegisterText(CashRegister.instance.text.text);
    }
    /// <summary>
    /// With a car, it walks to it and boards. Otherwise it walks to the end point, and ForceDestroy
    /// removes it after 60 seconds whether or not that point is reached.
    /// </summary>
    void InvokeToReset() {
        if (!vehiclessCustomer && myVehicle) {
            MoveTo(myVehicle.customerGetInPositionTransform.position, () => { JumpToCar(); });
        } else {
            MoveTo(WalkerCustomerSpawner.instance.endPositionTransform.position, () => {
                NetworkServer.Destroy(gameObject);
            });
            Invoke("ForceDestroy", 60f);
        }
    }

    void InvokeToResetRestaurant() {
        MoveTo(WalkerCustomerSpawner.instance.endPositionTransform.position, () => {
            NetworkServer.Destroy(gameObject);
        });
        Invoke("ForceDestroy", 60f);
    }

    void ForceDestroy() {
        NetworkServer.Destroy(gameObject);
    }

    /// <summary>
    /// A customer whose vehicle is gone is destroyed. Otherwise it turns off colliders and agent,
    /// snaps to the get-in pose, plays OnEnter and gives 1 reputation.
    /// </summary>
    void JumpToCar() {
        if (!myVehicle) {
            NetworkServer.Destroy(gameObject);
            return;
        }
        foreach (Rigidbody rg in GetComponentsInChildren<Rigidbody>()) {
            rg.GetComponent<Collider>().enabled = false;
        }
        agent.enabled = false;

        transform.position = myVehicle.customerGetInPositionTransform.position;
        transform.rotation = myVehicle.customerGetInPositionTransform.rotation;
        GameManager.instance.networkPlayer.AnimationUpdateTriggerForCustomer(netId, "OnEnter");

        GameManager.instance.networkPlayer.OnReputationAdd(1);

        if (myVehicle) {
            myVehicle.GetComponent<TrafficCar>().OnJumpedToCar();
        }
    }

    /// <summary>
    /// Server only. Root motion is turned off so the animation stops moving the body. The customer
    /// is then seated at the vehicle's spawn transform with the rotation saved in Start, and the
    /// car stops waiting.
    /// </summary>
    public void OnEnterAnimationComplete() {
        if (!isServer) {
            return;
        }
        animator.applyRootMotion = false;
        isAwaked = false;
        myVehicle.waitForCustomer = false;
        transform.SetParent(myVehicle.customerSpawnPositionTransform, true);
        transform.localPosition = Vector3.zero;
        transform.localRotation = baseLocalRot;
    }

    /// <summary>
    /// Throws at most one cup and never when angry. The cup spawns at the right-hand IK position
    /// with an impulse of 1 along the customer's right.
    /// </summary>
    public void Throw() {
        if (throwed || angry) {
            return;
        }
        GameObject cup = Instantiate(GameManager.instance.throwedCupObject, animator.GetIKPosition(AvatarIKGoal.RightHand), Quaternion.identity);
        cup.GetComponent<Rigidbody>().AddForce(transform.right * 1, ForceMode.Impulse);
        throwed = true;
    }
}
