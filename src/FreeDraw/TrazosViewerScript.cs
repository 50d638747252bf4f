/*
 * Runs a letter-tracing exercise. For the active level, letter index and case, it loads the letter
 * image, a demonstration animation, a polygon outline of the letter and one TrazoObjectScript
 * component per stroke, then judges touches or mouse drags stroke by stroke. Setup runs from
 * Start, either at once or later through hideCartela once the info card has been shown, and input
 * is ignored for the first two seconds. Update routes input to HandleTouch, which starts, pauses,
 * resumes and finishes strokes and removes finished ones from listaTrazos. A correct stroke
 * advances trazoNum so activatePoints reveals the next one, and a wrong stroke plays the fail
 * sound and reloads the scene; GameState.Instance.IsFirstTime decides whether a reloaded scene
 * replays the demonstration.
 */
using FreeDraw;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

namespace FreeDraw {
	public class TrazosViewerScript : MonoBehaviour {
		public GameObject exito;
		public GameObject exitoAnim;
		public GameObject acierto;
		public GameObject fallo;
		public GameObject particulas;

		public GameObject readWriteEnabledImageToDrawOn;
		public GameObject placeholder;
		public GameObject dondePintoLosPuntos;
		public GameObject canvas;
		public GameObject ultimoPunto;
		public GameObject info;

		/// <summary>
		/// True until hideCartela has run its setup once; while it is true cloaseInfo does nothing,
		/// and later hideCartela calls are ignored.
		/// </summary>
		private bool firstTime = true;

		private GameObject mygameobject;
		/// <summary>
		/// Identifier of the stroke being drawn, or -1 when none is in progress; it stays set while
		/// a stroke is paused after the finger leaves the letter, so only that stroke can be
		/// resumed.
		/// </summary>
		private int trazoId;

		private List<TrazoObjectScript> listaTrazos;
		/// <summary>
		/// Last touch point found inside the letter outline; when the finger leaves the letter, the
		/// paused stroke's start point is moved here.
		/// </summary>
		private Vector3 ultimaPosValida;

		private bool estaBien;
		/// <summary>
		/// Blocks all input until unblock clears it two seconds after Start.
		/// </summary>
		private bool block = true;

		public Image imagentrazo;

		public SpriteRenderer ordenImage;

		public Text title;
		public Text infoTxt;
		public Sprite sprMay;
		public Sprite sprMin;
		public Image btnLetra;
		public TrazosElementoScriptableObject trazos1;

		public TrazosElementoScriptableObject trazosMin1;

		public TrazosElementoScriptableObject trazos2;
		public TrazosElementoScriptableObject trazosMin2;


		public TrazosElementoScriptableObject trazos3;

		public TrazosElementoScriptableObject trazosMin3;

		public TrazosElementoScriptableObject trazos4;

		public TrazosElementoScriptableObject trazosMin4;

		public TrazosElementoScriptableObject trazos5;

		public TrazosElementoScriptableObject trazosMin5;

		public TrazosElementoScriptableObject usoTrazos;

		public CartelaInfoScript cartela;

		/// <summary>
		/// Recomputed by Update each frame; false while the info panel is shown, which stops input
		/// handling.
		/// </summary>
		private bool start = false;

		private int numeroTrazos;
		/// <summary>
		/// Count of strokes finished correctly and also the identifier whose points activatePoints
		/// shows next; once it reaches numeroTrazos, activatePoints does nothing.
		/// </summary>
		private int trazoNum = 0;
		private bool orderSpecial = false;

		private GameObject animacionGameObject;
		/// <summary>
		/// Whether ultimoPunto was visible before the animation or the info panel hid it, so that
		/// state can be restored afterwards.
		/// </summary>
		private bool stateLastPoint;

		private void Start() {
			if (GameState.Instance.Languaje.Equals("CAT")) {
				GameObject.Find("PLACE").GetComponent<UnityEngine.UI.Text>().text = "TRAÇOS DE LLETRES".ToUpper();
				infoTxt.text = "RESSEGUEIX LA LLETRA AMB EL DIT.";
			}

			Debug.Log("Start " + GameState.Instance.IsFirstTimeSpec.ToString());

			firstTime = true;
			// On the first visit the info card is shown and setup waits for hideCartela; otherwise
			// setup runs at once.
			if (GameState.Instance.IsFirstTimeSpec == true) {
				Debug.Log("MOSTRAMOS CARTELA");
				cartela.showCartelaCartela();
				GameState.Instance.IsFirstTimeSpec = false;
            }
			else {
				hideCartela();
            }
			StartCoroutine(unblock());
		}

		public IEnumerator unblock() {
			yield return new WaitForSeconds(2f);
			block = false;
		}

		public void hideCartela() {
			if (firstTime == true) {
				UnityEngine.Debug.Log("EMPEZAMOS");
				firstTime = false;
				estaBien = true;
				title.text = GameState.Instance.ActiveUserLevel.ToString();
				Drawable.Pen_Width = 7;

				if (GameState.Instance.Mayusculas == true) {
					btnLetra.sprite = sprMay;
				} else {
					btnLetra.sprite = sprMin;
				}
				ultimaPosValida = Vector3.zero;
				trazoId = -1;

				StartCoroutine(showImage());
				// paintTrazo has to run before IsFirstTime is cleared below: the example coroutine
				// it starts runs synchronously up to its first yield and reads IsFirstTime there
				// to decide whether to play the demonstration.
				paintTrazo();
				GameState.Instance.IsFirstTime = false;

				if (GameState.Instance.ActiveUserLevel == 4 && GameState.Instance.ActiveUserIndex == 5) {
					btnLetra.gameObject.SetActive(false);
				}
			}
		}

		/// <summary>
		/// Picks the stroke set for the current level (1 to 5) and case; any other level keeps
		/// whatever usoTrazos already holds. ActiveUserIndex counts from 1, so letter 1 reads
		/// Trazos[0], and each stroke line of that letter gets its own TrazoObjectScript component
		/// on this object.
		/// </summary>
		private void paintTrazo() {
			if (GameState.Instance.Mayusculas == true) {
				switch (GameState.Instance.ActiveUserLevel) {
					case 1:
						usoTrazos = trazos1;
						break;
					case 2:
						usoTrazos = trazos2;
						break;
					case 3:
						usoTrazos = trazos3;
						break;
					case 4:
						usoTrazos = trazos4;
						break;
					case 5:
						usoTrazos = trazos5;
						break;
				}
			} else {
				switch (GameState.Instance.ActiveUserLevel) {
					case 1:
						usoTrazos = trazosMin1;
						break;
					case 2:
						usoTrazos = trazosMin2;
						break;
					case 3:
						usoTrazos = trazosMin3;
						break;
					case 4:
						usoTrazos = trazosMin4;
						break;
					case 5:
						usoTrazos = trazosMin5;
						break;
				}
			}

			numeroTrazos = usoTrazos.Trazos[GameState.Instance.ActiveUserIndex - 1].lineaDeTrazos.Count;
			Debug.Log("numeroTrazos: " + numeroTrazos);
			listaTrazos = new List<TrazoObjectScript>();
			for (int i = 0; i < numeroTrazos; i++) {
				TrazoObjectScript tr = gameObject.AddComponent<TrazoObjectScript>();
				tr.init(usoTrazos.Trazos[GameState.Instance.ActiveUserIndex - 1].lineaDeTrazos[i], dondePintoLosPuntos);

				listaTrazos.Add(tr);
			}

			StartCoroutine(activatePoints());
			StartCoroutine(example());
		}

		/// <summary>
		/// Only strokes not yet marked correct are visited, and only the one whose identifier
		/// equals trazoNum has its points switched on; its order image is loaded from
		/// &lt;ResourcesPath&gt;/&lt;level&gt;/Trazos/ordenes/&lt;imagen&gt;. It reads every
		/// TrazoObjectScript component on the object rather than listaTrazos, so strokes already
		/// removed from the list are still visited unless they are correct.
		/// </summary>
		private IEnumerator activatePoints() {
			Debug.Log("trazoNum: " + trazoNum + ", listaTrazos.Count: " + numeroTrazos);
			if (trazoNum < numeroTrazos) {
				TrazoObjectScript[] ts1 = gameObject.GetComponents<TrazoObjectScript>();


				string path = "";
				foreach (TrazoObjectScript trs in ts1) {
					if (!trs.isCorrect) {
						trs.tooglePoints(trs.getIdentifier() == trazoNum);

						if (trs.getIdentifier() == trazoNum) {
							path = GameState.Instance.ResourcesPath
								+ "/" + GameState.Instance.ActiveUserLevel
								+ "/Trazos/ordenes/" + trs.trazoLocal.imagen;
						}
					}
				}

				Debug.Log("path: "+ path);
				yield return StartCoroutine(UtilitisScript.LoadTexture(path,
					(Texture2D _SpriteTexture) => {
						if (_SpriteTexture != null) {
							// The sprite uses a bottom-left pivot and 100 pixels per unit and is
							// then scaled by 100, so a 200-pixel-wide image spans 2 units before
							// scaling and 200 after.
							ordenImage.sprite = Sprite.Create(_SpriteTexture, new Rect(0, 0, _SpriteTexture.width, _SpriteTexture.height), new Vector2(0, 0), 100);
							ordenImage.color = new Color(1f, 1f, 1f, 1f);
							ordenImage.transform.localScale = new Vector3(100, 100, 1);

							// The orderSpecial flag makes this 139 unit shift (147 minus 8) apply
							// once per scene, since this callback runs again for each stroke.
							if (orderSpecial == false && GameState.Instance.ActiveUserLevel == 4
								&& (GameState.Instance.ActiveUserIndex == 2
									|| GameState.Instance.ActiveUserIndex == 4)) {
								ordenImage.transform.localPosition = new Vector3(ordenImage.transform.localPosition.x - 147f + 8, ordenImage.transform.localPosition.y, 1);
								orderSpecial = true;
							}
						} else {
							Debug.Log("*** ATENCION!!! Error cargando la textura: " + path);
						}

					}));
			}
		}

		/// <summary>
		/// Sets IsFirstTime so the reloaded scene plays the demonstration again, then flips the
		/// stored case; after the reload the scene picks the other stroke set, images and animation
		/// prefab.
		/// </summary>
		public void toogleLetras() {
			GameState.Instance.IsFirstTime = true;

			if (btnLetra.sprite.Equals(sprMay)) {
				btnLetra.sprite = sprMin;
				GameState.Instance.Mayusculas = false;
				SceneManager.LoadScene("VisorTrazosScene");
			} else {
				btnLetra.sprite = sprMay;
				GameState.Instance.Mayusculas = true;

				SceneManager.LoadScene("VisorTrazosScene");
			}
		}

		public void goBAck() {
			SceneManager.LoadScene("SelectorTrazoScene");
		}

		void otraVez() {
			SceneManager.LoadScene("VisorTrazosScene");
		}

		/// <summary>
		/// When showing the demonstration, it hides the drawing surface and saves ultimoPunto's
		/// visibility before hiding it; when hiding the demonstration, it brings back the drawing
		/// surface and the order image and restores that saved state.
		/// </summary>
		public void toogleAnimacionMano() {
			if (animacionGameObject.activeSelf == false) {
				readWriteEnabledImageToDrawOn.gameObject.SetActive(false);
				stateLastPoint = ultimoPunto.activeSelf;
				ultimoPunto.SetActive(false);
			} else {
				readWriteEnabledImageToDrawOn.gameObject.SetActive(true);
				ordenImage.gameObject.SetActive(true);
				ultimoPunto.SetActive(stateLastPoint);
			}

			animacionGameObject.SetActive(!animacionGameObject.activeSelf);
		}

		/// <summary>
		/// Resource names come from the letter index and case: letter 3 in lower case gives
		/// trazo_3_minusc, loaded from Prefab_&lt;level&gt;/ for the animation and from
		/// CollidersLetras&lt;level&gt;/trazo_3_minusc_collider for the letter outline. The drawing
		/// collider stays off until a touch starts a stroke.
		/// </summary>
		private IEnumerator example() {
			readWriteEnabledImageToDrawOn.GetComponent<BoxCollider2D>().enabled = false;

			StartCoroutine(showTapa());

			string animacion;
			if (GameState.Instance.Mayusculas == true) {
				animacion = string.Format("trazo_{0:0}", GameState.Instance.ActiveUserIndex);
			} else {
				animacion = string.Format("trazo_{0:0}_minusc", GameState.Instance.ActiveUserIndex);
			}

			Debug.Log("Animacion : Prefab_" + GameState.Instance.ActiveUserLevel + "/" + animacion);
			animacionGameObject = Instantiate(Resources.Load("Prefab_" + GameState.Instance.ActiveUserLevel + "/" + animacion) as GameObject);
			// Parented to the Canvas keeping its world position, then reset to unit scale and z 0.
			animacionGameObject.transform.SetParent(GameObject.Find("Canvas").transform, true);
			animacionGameObject.transform.localScale = Vector3.one;
			animacionGameObject.transform.localPosition = new Vector3(animacionGameObject.transform.localPosition.x, animacionGameObject.transform.localPosition.y, 0);
			animacionGameObject.SetActive(false);

			// On a first showing the animation appears after 0.8 s and Update hides it when it
			// ends; otherwise the order image shows at once. The outline object below is created
			// only after this wait, which still falls inside the two-second input block.
			if (GameState.Instance.IsFirstTime == true) {
				yield return new WaitForSeconds(0.8f);
				animacionGameObject.SetActive(true);
			}  else {
				ordenImage.gameObject.SetActive(true);
			}

			// The PolygonCollider2D on this object is the letter outline that every HandleTouch
			// phase tests against.
			mygameobject = Instantiate(Resources.Load("CollidersLetras" + GameState.Instance.ActiveUserLevel + "/" + animacion + "_collider") as GameObject);
			mygameobject.transform.parent = canvas.transform;
			mygameobject.transform.localScale = Vector3.one * 100;
			mygameobject.transform.localPosition = new Vector3(0f, -39f, -2);
			yield return 0;
		}

		/// <summary>
		/// Waits one frame, then loads the letter image, for example
		/// &lt;ResourcesPath&gt;/2/Trazos/trazo_3.png for level 2, letter 3 in upper case, and
		/// shows it at its native pixel size.
		/// </summary>
		private IEnumerator showImage() {
			yield return 0;

			string path = "";
			if (GameState.Instance.Mayusculas == true) {
				path = string.Format(GameState.Instance.ResourcesPath
					+ "/" + GameState.Instance.ActiveUserLevel + "/Trazos/trazo_{0:0}.png", GameState.Instance.ActiveUserIndex);
			} else {
				path = string.Format(GameState.Instance.ResourcesPath
					+ "/" + GameState.Instance.ActiveUserLevel + "/Trazos/trazo_{0:0}_minusc.png", GameState.Instance.ActiveUserIndex);
			}
			yield return StartCoroutine(UtilitisScript.LoadTexture(path,
				(Texture2D _SpriteTexture) => {
					if (_SpriteTexture != null) {
						imagentrazo.sprite = Sprite.Create(_SpriteTexture, new Rect(0, 0, _SpriteTexture.width, _SpriteTexture.height), new Vector2(0, 0));
						imagentrazo.color = new Color(1f, 1f, 1f, 1f);
						imagentrazo.transform.localScale = Vector3.one;

						imagentrazo.SetNativeSize();
					} else {
						Debug.Log("*** ATENCION!!! Error cargando la textura: " + path);
					}
				}));
		}

		private IEnumerator showTapa() {
			yield return 0;
		}

		/// <summary>
		/// Restores the order image and the saved marker state when the info panel closes; ignored
		/// before setup has run.
		/// </summary>
		public void cloaseInfo() {
			if (firstTime == true) {
				return;
			}

			ordenImage.gameObject.SetActive(true);
			ultimoPunto.SetActive(stateLastPoint);
		}

		/// <summary>
		/// The animation is stopped first so that toogleAnimacionMano restores ultimoPunto; the
		/// state saved next is then the real one rather than the hidden state the animation left.
		/// </summary>
		public void openInfo() {
			if (animacionGameObject.activeSelf) {
				toogleAnimacionMano();
			}
			stateLastPoint = ultimoPunto.activeSelf;
			ordenImage.gameObject.SetActive(false);
			ultimoPunto.SetActive(false);
        }

		private void Update() {
			// While the info panel is open, the drawing surface is hidden and input is off.
			if (info.activeSelf) {
				readWriteEnabledImageToDrawOn.gameObject.SetActive(false);
				start = false;
			} else {
				readWriteEnabledImageToDrawOn.gameObject.SetActive(true);
				start = true;
			}

			// A normalizedTime above 1 with no transition means the demonstration has played
			// through, so it is hidden and the drawing view restored. Between 0 and 1 it is still
			// playing, so the frame ends with drawing hidden and no input handled.
			if (animacionGameObject != null) {
				if (animacionGameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime > 1.0f && !animacionGameObject.GetComponent<Animator>().IsInTransition(0)) {
					start = true;

					animacionGameObject.gameObject.SetActive(false);
					ultimoPunto.SetActive(stateLastPoint);
					ordenImage.gameObject.SetActive(true);
					readWriteEnabledImageToDrawOn.gameObject.SetActive(true);
				}

				if (animacionGameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f
					&& animacionGameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime > 0f) {
					ordenImage.gameObject.SetActive(false);
					readWriteEnabledImageToDrawOn.gameObject.SetActive(false);
					return;
				}
			}

			if (!start || info.activeSelf) {
				return;
			}

			// An empty stroke list means every stroke was removed; only a right letter shows the
			// success screen (a wrong one reloads through acaboMal), and the exito check stops it
			// starting a second coroutine each frame.
			if (listaTrazos.Count == 0 && estaBien == true) {
				if (!exito.activeSelf) {
					StartCoroutine(showExito(true));
				}

				return;
			} else if (listaTrazos.Count == 0 && estaBien == false) {
				return;
			}


			// Touches and the mouse both wait for the two-second unblock in Start.
			if (block) {
				return;
			}

			// Each touch is passed on with its fingerId, but HandleTouch does not read it, so all
			// touches drive the same stroke state.
			if (Input.touchCount > 0) {
				for (int count = 0; count < Input.touchCount; count++) {
					HandleTouch(Input.GetTouch(count).fingerId,
						Camera.main.ScreenToWorldPoint(Input.GetTouch(count).position),
						Input.GetTouch(count).phase);
				}
			}

			// ----- For desktop testing
			if (Input.touchCount == 0) {
				// On the press frame both GetMouseButtonDown and GetMouseButton are true, so Began
				// and then Moved run in that one frame.
				if (Input.GetMouseButtonDown(0)) {
					HandleTouch(10, Camera.main.ScreenToWorldPoint(Input.mousePosition), TouchPhase.Began);
				}

				if (Input.GetMouseButton(0)) {
					HandleTouch(10, Camera.main.ScreenToWorldPoint(Input.mousePosition), TouchPhase.Moved);
				}

				if (Input.GetMouseButtonUp(0)) {
					HandleTouch(10, Camera.main.ScreenToWorldPoint(Input.mousePosition), TouchPhase.Ended);
				}
			}
		}
		
		/// <summary>
		/// Brings the success panel to the front of its siblings, waits 1.75 s and reloads the
		/// scene; IsFirstTime is already false by then, so the demonstration is not replayed.
		/// </summary>
		private IEnumerator showExito(bool estaBien) {
			exito.SetActive(true);
			exito.transform.SetAsLastSibling();

			yield return new WaitForSeconds(1.75f);

			SceneManager.LoadScene("VisorTrazosScene");
		}

		/// <summary>
		/// trazoId is -1 between strokes and holds the active stroke's identifier otherwise; every
		/// phase first tests the point against the letter outline in mygameobject.
		/// </summary>
		private void HandleTouch(int touchFingerId, Vector3 touchPosition, TouchPhase touchPhase) {
			switch (touchPhase) {
				case TouchPhase.Began:
					// With no stroke in progress, any stroke whose start point is hit
					// (checkInitPoint not negative) becomes active, and if several match, the last
					// one in the list wins. With a paused stroke, only its own start point resumes
					// it, which was moved to where the stroke was left.
					if (mygameobject.GetComponent<PolygonCollider2D>().OverlapPoint(touchPosition)) {
						if (trazoId == -1) {
							foreach (TrazoObjectScript tsc in listaTrazos) {
								if (tsc.checkInitPoint(touchPosition) >= 0) {
									trazoId = tsc.getIdentifier();
									ultimaPosValida = Vector3.zero;
									readWriteEnabledImageToDrawOn.GetComponent<BoxCollider2D>().enabled = true;
								}
							}
						} else {
							foreach (TrazoObjectScript tsc in listaTrazos) {
								if (tsc.checkInitPoint(touchPosition) == trazoId) {
									ultimoPunto.SetActive(false);
									ultimaPosValida = Vector3.zero;
									readWriteEnabledImageToDrawOn.GetComponent<BoxCollider2D>().enabled = true;
								}
							}
						}
					} else {
						// Outside the letter the drawing collider stays off, so nothing is drawn.
						readWriteEnabledImageToDrawOn.GetComponent<BoxCollider2D>().enabled = false;
					}
					break;
				case TouchPhase.Moved:
					if (mygameobject.GetComponent<PolygonCollider2D>().OverlapPoint(touchPosition)) {
						// The point lies inside the letter, so it becomes the last valid position
						// even before any stroke has started.
						ultimaPosValida = touchPosition;

						if (trazoId == -1) {
							break;
						}

						// pos records the finished stroke's index so it is removed after the loop;
						// removing it inside the foreach would throw once the enumeration
						// continues.
						int pos = -1;
						int indice = 0;
						foreach (TrazoObjectScript tsc in listaTrazos) {
							if (tsc.checkEndPoint(touchPosition) && tsc.painting) {
								readWriteEnabledImageToDrawOn.GetComponent<BoxCollider2D>().enabled = false;
								trazoId = -1;
								ultimoPunto.SetActive(false);
								tsc.painting = false;
								particulas.transform.localPosition = tsc.fin.transform.position;
								tsc.elimiaEsteTrazo();
								pos = indice;

								// isCorrect is read after elimiaEsteTrazo has run. A correct
								// stroke advances trazoNum and reveals the next stroke; a wrong
								// one clears estaBien and reloads through acaboMal.
								if (tsc.isCorrect) {
									particulas.transform.localPosition = new Vector3(touchPosition.x, touchPosition.y, 0);
									acierto.GetComponent<AudioSource>().Play();
									particulas.GetComponent<ParticleSystem>().Play();
									trazoNum++;

									StartCoroutine(activatePoints());

									Debug.Log("Acabamos bien");
								} else {
									estaBien = false;
									StartCoroutine(acaboMal());
								}
							} else {
								// Other strokes that are still painting have their intermediate
								// points checked against the touch.
								if (tsc.painting) {
									tsc.checkPassPoint(touchPosition);
								}
							}
							indice++;
						}

						if (pos > -1) {
							listaTrazos.RemoveAt(pos);
						}
					} else {
						// The finger has left the letter: the active stroke pauses with its start
						// moved to ultimaPosValida and ultimoPunto placed there, so the player
						// must press that point again to resume. If the last inside point was
						// (1.2, 0.5), it becomes both the new start and the marker position.
						readWriteEnabledImageToDrawOn.GetComponent<BoxCollider2D>().enabled = false;
						if (trazoId == -1) {
							break;
						}
						foreach (TrazoObjectScript tsc in listaTrazos) {
							if (tsc.getIdentifier() == trazoId && tsc.painting) {
								tsc.moveInitPoint(ultimaPosValida);
								tsc.painting = false;
								ultimoPunto.transform.position = new Vector2(ultimaPosValida.x, ultimaPosValida.y);
								ultimoPunto.SetActive(true);
							}
						}
					}
					break;
				case TouchPhase.Ended:
				case TouchPhase.Canceled:
					// Lifting always switches drawing off. Lifting inside the letter on the end
					// point finishes the stroke as in Moved, and lifting elsewhere inside pauses
					// the active stroke at the lift point. Lifting outside the letter leaves
					// trazoId and the stroke as they are.
					readWriteEnabledImageToDrawOn.GetComponent<BoxCollider2D>().enabled = false;
					if (mygameobject.GetComponent<PolygonCollider2D>().OverlapPoint(touchPosition)) {
						if (trazoId == -1) {
							break;
						}

						int pos = -1;
						int indice = 0;
						foreach (TrazoObjectScript tsc in listaTrazos) {
							if (tsc.checkEndPoint(touchPosition) && tsc.painting) {
								trazoId = -1;
								ultimoPunto.SetActive(false);
								tsc.painting = false;
								tsc.elimiaEsteTrazo();
								pos = indice;

								if (tsc.isCorrect) {
									particulas.transform.localPosition = new Vector3(touchPosition.x, touchPosition.y, 0);
									acierto.GetComponent<AudioSource>().Play();
									particulas.GetComponent<ParticleSystem>().Play();
									trazoNum++;
									StartCoroutine(activatePoints());
								} else {
									estaBien = false;
									StartCoroutine(acaboMal());
								}
							} else {
								if (tsc.getIdentifier() == trazoId && tsc.painting) {
									tsc.moveInitPoint(touchPosition);
									tsc.painting = false;
									ultimoPunto.transform.position = new Vector2(touchPosition.x, touchPosition.y);
									ultimoPunto.SetActive(true);
								}
							}
							indice++;
						}
						if (pos > -1) {
							listaTrazos.RemoveAt(pos);
						}
					}
					break;
			}
		}

		/// <summary>
		/// Clears IsFirstTime so the reloaded scene skips the demonstration, plays the fail sound
		/// and reloads after 1.75 s; the fresh scene starts the letter again from trazoNum 0.
		/// </summary>
		public IEnumerator acaboMal() {
			GameState.Instance.IsFirstTime = false;

			fallo.GetComponent<AudioSource>().Play();

			yield return new WaitForSeconds(1.75f);
			SceneManager.LoadScene("VisorTrazosScene");
		}
    }
}
