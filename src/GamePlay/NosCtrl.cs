using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace GamePlay
{
    /// <summary>
    /// Описывает логику работы с ноской
    /// </summary>
    public class NosCtrl : MonoBehaviour
    {
        public static NosCtrl Instance;

        RCC_CarControllerV3 CarCtrl;

        #region EffectObjs

        [Header("NOS effects")]
        public GameObject NosPrefab;
        public GameObject NosAirPrefab;
        public GameObject NosGetedCarEffectrefab;

        public Transform NosInstanceLeftPos;
        public Transform NosInstanceRightPos;
        public Transform NosAirInstancePos;

        public Transform NosGetedPos;

        OneNosMainCarEffect nosEffectL;
        OneNosMainCarEffect nosEffectR;


        #endregion

        /// <summary>
        /// Количество нос, сколько добавлено за одну покупку
        /// </summary>
        public float NosValuePerCar = 100;
        /// <summary>
        /// Passed to the car controller once during delayed init. Changing it afterwards has no
        /// effect.
        /// </summary>
        public float NosDecresseFactor = 0.5f;


        /// <summary>
        /// Boost length in seconds for one StartNosOnce call.
        /// </summary>
        float NosUseTime = 3;

        bool NosEffectShowedNow = true;//Флаг говорит о том, что NosEffect в данный момент отобрашаются в игре

        NOS_OnePreset CurrentNOSPreset; //ТекуУщий пресет NOS

        ParticleSystem NosAirParticle;

        bool _isNosUseNow = false; //Флаг, говорит о том, используется ли нос в данный момент

        Coroutine _nosCoroutine; //Корутина текущего использования нос

        RCC_Camera _Camera; //Камера машины
        /// <summary>
        /// Camera shake before any boost, restored when a boost ends.
        /// </summary>
        float _camMaxShakeTmp = 0;  //Хранит временную переменную для Nos swing tmp
        bool _isShakeBackupHave = false; //Флаг говорит о том, что переменная для nosTmp в камере найдена

        #region NOS Presests
        void RefreshNOSPreset()
        {
            if (NOS_PresetsManager.Instance)
            {
                CurrentNOSPreset = NOS_PresetsManager.Instance.GetCurrentNosPreset();
            }
            else
            {
                Debug.LogError("NosCtrl : RefreshNOSPreset : NOS_PresetsManager.Instance == null");
            }
        }
        #endregion

        #region Func Init Instances

        void InstanceNOSEffects()
        {
            //Обрабатываюим NOS Effects
            if (!NosPrefab)
            {
                Debug.LogError("NosCtrl : InstanceNOSEffects : prefab not setuped in ispector");
                return;
            }

            // One side is enough. EnableEffects skips a side whose effect is null.
            if (!NosInstanceLeftPos && !NosInstanceRightPos)
            {
                Debug.LogError("NosCtrl : InstanceNOSEffects : no any nos position! Need min 1 position");
                return;
            }

            //Делаем инстансы обоих нос
            if (NosInstanceLeftPos)
            {

                GameObject tmpNosInstLeft = Instantiate(NosPrefab, NosInstanceLeftPos);
                tmpNosInstLeft.transform.localPosition = Vector3.zero;
                tmpNosInstLeft.transform.localEulerAngles = Vector3.zero;
                nosEffectL = tmpNosInstLeft.GetComponent<OneNosMainCarEffect>();


             }

            if (NosInstanceRightPos)
            {
                GameObject tmpNosInstRight = Instantiate(NosPrefab, NosInstanceRightPos);
                tmpNosInstRight.transform.localPosition = Vector3.zero;
                tmpNosInstRight.transform.localEulerAngles = Vector3.zero;
                nosEffectR = tmpNosInstRight.GetComponent<OneNosMainCarEffect>();

                
            }
        }

        void InstanceNOSAireffect()
        {
            //Обрабатываюим NOS Effects
            if (!NosAirPrefab)
            {
                Debug.LogError("NosCtrl : InstanceNOSEffects : prefab NosAirPrefab not setuped in ispector");
                return;
            }

            if (!NosAirInstancePos)
            {
                Debug.LogError("NosCtrl : InstanceNOSEffects : no air position! Need  position");
                return;
            }

            //Делаем инстанс воздушного эффекта нос
            if (NosAirInstancePos)
            {

                GameObject tmpNosAirInst = Instantiate(NosAirPrefab, NosAirInstancePos);
                tmpNosAirInst.transform.localPosition = Vector3.zero;
                tmpNosAirInst.transform.localEulerAngles = Vector3.zero;
                NosAirParticle = tmpNosAirInst.GetComponent<ParticleSystem>();


            }

            if (NosAirParticle)
            {
                // The air effect is stopped right after spawning so it plays only while a boost is
                // active.
                NosAirParticle.Stop();
            }
            else
            {
                Debug.LogError("NosCtrl : InstanceNOSAireffect : NosAirParticle == null");
            }
        }

        #endregion

        /// <summary>
        /// Добавление Нос в машину после покупки
        /// </summary>
        public void AddNos()
        {
            //Сначала обновляем пресет
            Debug.Log("NosCtrl : AddNos");
            RefreshNOSPreset();

            //Устанавливаем максимальное кол-во нос в машине и минимальное кол-во нос при покупке из пресета
            if (CarCtrl)
            {
                // The maximum comes from the preset and is set before the purchase amount is
                // added.
                CarCtrl.SetMaxNosMaxValue(CurrentNOSPreset.MaxNosValue);
            }
            //Включаем у себя визуальные эффекты получения нос и записываем пресет
            ShowNOSGetedEffect();


            //Добавляем
            if (CarCtrl)
            {
                CarCtrl.AddNOS(CurrentNOSPreset.NosWhenGetValue);
            }

        }
        /// <summary>
        /// Показывает у себя эффекты покупки нос, должно происходить, только, когда визуальные эффекты должны отображаться у локальных игроков
        /// </summary>
        void ShowNOSGetedEffect()
        {
            //Добавляем нос в кузове и UI окно я
            //И создаем эффекты на кузове у себя в машине
            if (NosGetedCarEffectrefab && NosGetedPos)
            {
                GameObject tmpGetedMainCarEffect = Instantiate(NosGetedCarEffectrefab, NosGetedPos);
                tmpGetedMainCarEffect.transform.localPosition = Vector3.zero;
                tmpGetedMainCarEffect.transform.localEulerAngles = Vector3.zero;
            }
            else
            {
                Debug.LogError("NosCtrl : ShowNOSGetedEffect : NosGetedCarEffectrefab == null or NosGetedPos == null");
            }

        }

        /// <summary>
        /// Сообщает о том, используется ли нос сейчас
        /// </summary>
        public bool GetNosUseNow()
        {
            return _isNosUseNow;
        }

        #region  StartNOSFunctions
        /// <summary>
        /// Используем нос!Основной метод для использования нос локальным игроком
        /// ---------При инициализации Метод проверяет валидность и правильность построения, если компоновка машины не верна, то метод не будет исполняться
        /// </summary>
        public void StartNosOnce()
        {
            //Если NOS флаг выключен на префабе, то игнорим нажатия на Nos кнопку
            if (CarCtrl && !CarCtrl.useNOS)
            {
                Debug.LogError("Use nos flag is disabled! Ignoring. Please setup it in car prefab.");
                return;
            }
            // Nothing happens without a car controller or with an empty tank. The boost then lasts
            // NosUseTime seconds.
            if (CarCtrl && CarCtrl.IsHaveNosToUse())
            {
                //Перед запуском, обновляем пресет
                RefreshNOSPreset();
                //Переводим машину в режим NOSgave
                if (_nosCoroutine != null)
                {
                    StopCoroutine(_nosCoroutine);
                }
                _nosCoroutine = StartCoroutine(StartNosCoroutine(NosUseTime));
            }
        }
        IEnumerator StartNosCoroutine(float time)
        {
            //Слудим за отключением, запуская корутину         
            StartNOS(true);
            EnableEffects(true);
            // Effects are switched off by this poll, not by the timer below. They follow the car's
            // own boost state and may linger up to 0.5 s after the boost ends.
            StartCoroutine(CheckDisableEffectsLoop());

            yield return new WaitForSeconds(time);
            StartNOS(false);
        }

        public void StopNos()
        {
            // Only the timer is cancelled. The running effects poll notices the stopped boost
            // within 0.5 s and turns the flames and air off itself.
            if (_nosCoroutine != null)
            {
                StopCoroutine(_nosCoroutine);
                _nosCoroutine = null;
            }
            //Систему отключения эффекта сделаем через самостоятельную проверку
            StartNOS(false);
        }

        /// <summary>
        ///ОСНОВНОЙ Метод включения nos, который переводит машину в режим NOS или выводит из него
        /// </summary>
        /// <param name="isEnabled"></param>
        void StartNOS(bool isEnabled)
        {
            if (!CarCtrl)
            {
                Debug.LogError("NosCtrl : EnableNos : CarCtrl == null");
                return;
            }
            if (isEnabled)
            {
                // The preset is refreshed here as well as in StartNosOnce, so a boost always uses
                // the current preset.
                RefreshNOSPreset(); //Обновляем пресет при включении NOS


                CarCtrl.StartBoost(10.0f);


                RefreshNosUseNowSprite(true);
                StartCamShake();

                // The flag is set after the UI and camera changes, so GetNosUseNow reports true
                // only once they are applied.
                _isNosUseNow = true;
            }
            else
            {
                CarCtrl.StopBoost();

                RefreshNosUseNowSprite(false);
                StopCamShake();

                _isNosUseNow = false;
            }

        }

        #region Update GamePlay UI

        void RefreshNosCountUI(float nosCount)
        {
            //Проверяем, является ли Wnd активным
            if (GamePlayRootUiCtrl.Instance == null)
            {
                Debug.LogError("NosCtrl : RefreshNosCountUI : amePlayRootUiCtrl.Instance == null");

            }
            else if (!GamePlayRootUiCtrl.Instance.IsGamePlayWndActived())
            {
                return;
            }

            if (WndGamePlay2.Instance)
            {
                WndGamePlay2.Instance.SetNosValue(nosCount);
            }
            else
            {
                Debug.LogError("NosCtrl : RefreshNosCountUI : WndGamePlay2.Instance == null");
            }
        }

        void RefreshNosUseNowSprite(bool isUseNow)
        {
            if (WndGamePlay2.Instance)
            {
                WndGamePlay2.Instance.SetEnabledNosUseSprite(isUseNow);
            }
            else
            {
                Debug.LogError("NosCtrl : RefreshNosUseNowSprite : WndGamePlay2.Instance == null");
            }
        }

        #endregion
        /// <summary>
        /// Корутина проверки, выполняется до тех пор, пока NOS значения используются в машине
        /// </summary>
        /// <returns></returns>
        IEnumerator CheckDisableEffectsLoop()
        {
            bool isLoopRunned = true;
            while (isLoopRunned)
            {
                // The first check comes after 0.5 s, so the effects show for at least that long
                // even if the boost stops at once.
                yield return new WaitForSeconds(0.5f);
                bool nosUseNow = CarCtrl.GetIsNosStarted();
                if (!nosUseNow)
                {
                    EnableEffects(false);
                    isLoopRunned = false;
                    yield return null;
                }
            }
        }

        #region Effects Control
        void EnableEffects(bool isEnabled)
        {
            if (nosEffectL && isEnabled)
            {
                nosEffectL.StartEffect();
            }
            if (nosEffectL && !isEnabled)
            {
                nosEffectL.StopEffect();
            }
            if (nosEffectR && isEnabled)
            {
                nosEffectR.StartEffect();
            }
            if (nosEffectR && !isEnabled)
            {
                nosEffectR.StopEffect();
            }

            if (NosAirParticle)
            {
                if (isEnabled) NosAirParticle.Play();
                if (!isEnabled) NosAirParticle.Stop();
            }
            else
            {
                Debug.LogError("NosAirParticle == null");
            }
        }

        void StartCamShake()
        {

            RefreshCamera();
            if (_Camera != null)
            {
                // Boost shake level. It is undone by StopCamShake from the stored backup.
                _Camera.maxShakeAmount = 0.015f; //Здесь уровень тряски для камеры

            }
            else
            {
                Debug.LogError("NosCtrl : StartCamShake : _Camera == null");
            }
        }

        void StopCamShake()
        {
            RefreshCamera();
            //Восстанавливаем параметр из хранилища, установленный при первой тряске
            if (_Camera != null)
            {
                _Camera.maxShakeAmount = _camMaxShakeTmp;
            }
            else
            {
                Debug.LogError("NosCtrl : StopCamShake : _Camera == null");
            }
        }

        void RefreshCamera()
        {
            // The camera is looked up only once, on whichever of start or stop shake comes first.
            // The original shake amount is captured at that moment.
            if (_Camera == null)
            {
                if (WndGamePlay2.Instance)
                {
                    _Camera = WndGamePlay2.Instance.GetCamera();
                    if (_Camera != null)
                    {
                        // The backup is taken once only. A later lookup never replaces it with the
                        // 0.015 boost value, so stopping always restores the pre-boost shake.
                        if (!_isShakeBackupHave)
                        {
                            _camMaxShakeTmp = _Camera.maxShakeAmount;
                            _isShakeBackupHave = true;

                        }
                    }
                }
                else
                {
                    Debug.LogError("NosCtrl : RefreshCamera : WndGamePlay2.Instance == null");
                }
            }
        }

        #endregion
        //Обновляет ЗНАЧЕНИЯ ПЕРЕМЕННЫХ
        void UpdateNOSvalues()
        {
            if (CarCtrl)
            {
                NosValuePerCar = CarCtrl.GetNOSValue();

            }
            else
            {
                Debug.LogError("NosCtrl : UpdateNOSvalues : CarCtrl == null");
            }
            RefreshNosCountUI(NosValuePerCar);
        }

        #endregion

        void ScanForCarCtrl()
        {
            CarCtrl = transform.GetComponent<RCC_CarControllerV3>();
            if (!CarCtrl)
            {
                Debug.LogError("NosCtrl : ScanForCarCtrl : ScanForCarCtrl : CarCtrl == null");
            }


        }

        //Включает или отключает возможность заполнения Nos у машины
        void SetEnableNosRegeneration(bool isEnable)
        {
            Debug.Log("NosCtrl : SetEnableNosRegeneration :  isEnable = " + isEnable);
            if (CarCtrl)
            {
                CarCtrl.SetEnableNOSregenerate(isEnable);

            }
            else
            {
                Debug.LogError("NosCtrl : SetEnableNosRegeneration :  CarCtrl == null");
            }

        }

        void SetNosValueToCarCtrl(float val)
        {
            if (CarCtrl)
            {
                CarCtrl.SetMaxNosMaxValue(val);
                CarCtrl.AddNOS(val);
            }
        }

        void SetNosDecreaseFactor(float val)
        {
            if (CarCtrl)
            {
                CarCtrl.SetNosDecreaseFactor(val);
            }
        }

        bool m_isInited = false;

        //Задерживает инициализацию на несколько секунд
        IEnumerator InitDelayed(float delayTime)
        {
            yield return new WaitForSeconds(delayTime);
            ScanForCarCtrl();
            SetEnableNosRegeneration(false);
            RefreshNosCountUI(NosValuePerCar);
            SetNosDecreaseFactor(NosDecresseFactor);
            // The maximum is set before adding, so the tank starts at NosValuePerCar. With the
            // default of 100 that is a 100 maximum and a 100 fill.
            SetNosValueToCarCtrl(NosValuePerCar);
            // Raised last so Update does not poll the car before the values above are pushed to
            // it.
            m_isInited = true;
        }

        /// <summary>
        /// In multiplayer only the car owned by this client keeps the component. Disabling it here
        /// means Start and Update never run for remote cars, so they spawn no effects, never touch
        /// the shared UI or camera, and never become Instance.
        /// </summary>
        void Awake()
        {
            if (GlobalMultiplayerValues.IsMultiplayer)
            {
                PhotonView tmpMyView = transform.GetComponent<PhotonView>();
                if (!tmpMyView.isMine)
                {
                    this.enabled = false;
                    return;
                }
            }
            // Set only for the local car. If several local cars wake, the last one wins.
            Instance = this;
        }
        void Start()
        {
            // Init waits 2 seconds but the effect objects are spawned right away. They exist,
            // stopped, before CarCtrl is known.
            StartCoroutine(InitDelayed(2.0f));

            InstanceNOSEffects();
            InstanceNOSAireffect();

        }

        void Update()
        {
            if (!m_isInited) return;

            // After init this overwrites NosValuePerCar every frame with the car's current amount.
            // From then on the field holds the live tank level, not the per-purchase amount.
            UpdateNOSvalues();
        }
    }
}
