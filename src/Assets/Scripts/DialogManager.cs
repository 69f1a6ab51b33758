/*
 * Shows a dialog as a sequence of lines, each with a speaker name, a message and an optional face
 * sprite. StartDialog sets GameInfo.GameState to dialog and shows the first line. Update then
 * waits half a second after each line and advances on K. Once the lines run out, the next K press
 * hides the UI, returns the state to game and sets Complete. Awake stores this instance in
 * GameInfo.DialogManager.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BRATENO.System
{
    public class DialogManager : MonoBehaviour
    {
        public GameObject FaceImage;
        public GameObject WhiteImage;
        public GameObject BlackImage;

        private Text _name;
        private Text _msg;
        private Image _face;

        /// <summary>
        /// Seconds left before K is accepted; reset to 0.5 for each shown line. Because GetKey
        /// fires on every frame the key is held, this wait limits advancing to about two lines per
        /// second.
        /// </summary>
        private float _timeOut = 0.5f;
        private bool _isDlg;
        /// <summary>
        /// Index of the next line to show, not the one on screen, since ShowCurrentDialog
        /// increments it after displaying.
        /// </summary>
        private int _index;
        /// <summary>
        /// Becomes true once ShowCurrentDialog finds no line left. The last line stays on screen
        /// until K dismisses it.
        /// </summary>
        private bool _eod; // End Of Dialog


        private BRATENO.Local.DialogElement[] _dlg;

        // ------------------------------------------------------------
        protected bool _complete;
        /// <summary>
        /// False from Awake and after each StartDialog; becomes true only when the player dismisses
        /// the dialog with K.
        /// </summary>
        public bool Complete
        {
            get
            {
                return _complete;
            }
        }

        // ------------------------------------------------------------
        private void Awake()
        {
            GameInfo.DialogManager = this;
            _name = BlackImage.GetComponentInChildren<Text>();
            _msg = WhiteImage.GetComponentInChildren<Text>();
            _face = FaceImage.GetComponent<Image>();

            ShowDialogUI(false);

            _isDlg = false;
            _complete = false;
        }

        // ------------------------------------------------------------
        private void Update()
        {
            if (_isDlg)
            { // проигрываем диалог
                if (_timeOut > 0.0f)
                {
                    _timeOut -= Time.deltaTime;
                    return;
                }

                if (Input.GetKey(KeyCode.K))
                {
                    if (_eod)
                    { // нажата кнопка продолжить и диалог закончен
                        ShowDialogUI(false);
                        _isDlg = false;
                        GameInfo.GameState = GameInfo.GameStateEnum.game;
                        _complete = true;
                    }
                    else
                    {
                        _eod = ShowCurrentDialog();
                    }
                }
            }
        }

        // ------------------------------------------------------------
        // Отображение или сокрытие диалогового интерфейса
        // mode - флаг отображения (true = show / false = hide)
        private void ShowDialogUI(bool mode)
        {
            FaceImage.SetActive(mode);
            WhiteImage.SetActive(mode);
            BlackImage.SetActive(mode);
        }

        // ------------------------------------------------------------
        // запуск диалога с заданным ID
        public void StartDialog(BRATENO.Local.DialogElement[] dlgElm)
        {
            // _index must be reset before ShowCurrentDialog, which reads and advances it.
            _index = 0;
            _dlg = dlgElm;
            GameInfo.GameState = GameInfo.GameStateEnum.dialog;

            _eod = ShowCurrentDialog(); // показать первую фразу и вычислить флаг конца
            _isDlg = true;
            _complete = false;
        }

        // ------------------------------------------------------------
        // отображение текущей фразы диалога
        // возвращает флаг окончания диалога
        private bool ShowCurrentDialog()
        {
            // With an empty array nothing is shown and true is returned at once. The game then
            // stays in dialog state until K is pressed.
            if (_index < _dlg.Length)
            {
                _timeOut = 0.5f;
                _name.text = _dlg[_index].Name;
                _msg.text = _dlg[_index].Msg;
                // Face is a Resources path and must not be null; an empty string hides the
                // portrait instead of loading.
                if (_dlg[_index].Face.Length > 0)
                {
                    // Resources.Load returns null when no sprite exists at the path, leaving the
                    // Image without a sprite.
                    _face.sprite = Resources.Load<Sprite>(_dlg[_index].Face);
                    FaceImage.SetActive(true);
                }
                else
                {
                    FaceImage.SetActive(false);
                }

                WhiteImage.SetActive(true);
                BlackImage.SetActive(true);

                _index++;

                return false;
            }
            else
            {
                return true;
            }
        }
    }
}
