/*
 * A stat-point stepper that raises events keyed by its parent GameObject's name and lets the owner
 * change the value. The plus and minus repeat buttons and a calculator popup only ask for changes.
 * The owner writes the result back through Value, which also refreshes the label. Awake wires the
 * buttons, and Start shows 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class StepperControl : MonoBehaviour
{
	public delegate void AddValueDelegate(string sNm);
	public delegate void SubtractValueDelegate(string sNm);
	public delegate void SetValueDelegate(string sNm, int value);
	public delegate int GetRemainStat();

	/// <summary>
	/// The events are invoked without a null check, so handlers must be attached before any button
	/// is used.
	/// </summary>
	public event AddValueDelegate AddValue;
	public event SubtractValueDelegate SubtractValue;
	public event SetValueDelegate SetValue;
	public event GetRemainStat GetRemainStatEvent;

	int _value;
	/// <summary>
	/// _internalValue is the calculator's pending entry. _minValue is never assigned in this class,
	/// so the lower bound stays 0.
	/// </summary>
	int _internalValue;
	int _minValue;

	public int Value
	{
		get
		{
			return _value;
		}

		set
		{
			_value = value;
			// The "#,##0" format groups digits, e.g. 1234 shows as "1,234" and 0 as "0".
			transform.Find("Text").GetComponent<Text>().text = _value.ToString("#,##0");
		}
	}

	void Awake()
	{
		transform.Find("ButtonPlus").GetComponent<RepeatButton>().OnRepeatClick.AddListener(OnAddValue);
		transform.Find("ButtonMinus").GetComponent<RepeatButton>().OnRepeatClick.AddListener(OnSubstractValue);

		GetComponent<Button>().onClick.AddListener(CreatePopupCalculator);
	}

	void Start()
	{
		Value = 0;
	}

	public void OnAddValue()
	{
		// Allows an increase only while StatPoint covers Value+1, e.g. StatPoint 5 with Value 5
		// blocks it; the value itself changes only if the AddValue handler sets it.
		if (Config.instance.SelectedPlayCharacter.StatPoint >= Value + 1)
		{
			AddValue(transform.parent.name);
		}
	}

	public void OnSubstractValue()
	{
		// Allows a decrease while Value-1 stays at or above _minValue, that is while Value is
		// above 0.
		if (_minValue <= Value - 1)
		{
			SubtractValue(transform.parent.name);
		}
	}

	/// <summary>
	/// Digits append, e.g. 12 then 3 gives 123, and -1 deletes the last digit, so 123 gives
	/// floor(12.3) = 12. The result is clamped to the range from _minValue to remaining points plus
	/// Value, e.g. remaining 20 and Value 5 caps typing 99 at 25.
	/// </summary>
	public void OnClickNumber(int value, Text text)
	{
		if (value >= 0 && value <= 9)
		{
			_internalValue *= 10;
			_internalValue += value;
		}
		else if (value == -1)
		{
			_internalValue = (Mathf.FloorToInt(_internalValue * 0.1f));
		}

		_internalValue = Mathf.Clamp(_internalValue, _minValue, GetRemainStatEvent() + Value);
		text.text = _internalValue.ToString();
	}

	public void CreatePopupCalculator()
	{
		// Editing starts from the current value, so a typed digit appends to it, e.g. Value 5 then
		// 3 gives 53 before clamping.
		_internalValue = Value;

		Transform trnfCalculatorPopup 
			= Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_popupcharacter", "PopupCalculator")).transform;
		trnfCalculatorPopup.name = "PopupCalculator";

		// Parents the popup to the object named Canvas2 and zeroes its offsets so it stretches
		// over that canvas.
		trnfCalculatorPopup.SetParent(GameObject.Find("Canvas2").transform);
		trnfCalculatorPopup.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
		trnfCalculatorPopup.GetComponent<RectTransform>().localScale = Vector3.one;
		trnfCalculatorPopup.GetComponent<RectTransform>().offsetMin = Vector2.zero;
		trnfCalculatorPopup.GetComponent<RectTransform>().offsetMax = Vector2.zero;

		Transform calculatorBG = trnfCalculatorPopup.Find("PopupBackground");
		Transform trnfNumberList = calculatorBG.Find("NumberList");

		calculatorBG.Find("ImageQuantity/Text").GetComponent<Text>().text = Value.ToString();
		calculatorBG.Find("TextTitle").GetComponent<Text>().text = Config.instance.Dic["A03_NAME_015"];

		calculatorBG.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(() =>
		{
			Destroy(trnfCalculatorPopup.gameObject);
		});

		trnfNumberList.Find("ButtonDel").GetComponent<Button>().onClick.AddListener(() =>
		{
			OnClickNumber(-1, calculatorBG.Find("ImageQuantity/Text").GetComponent<Text>());
		});

		trnfNumberList.Find("ButtonOk").GetComponent<Button>().onClick.AddListener(() =>
		{
			// Hands the pending value to the owner; Value changes only if the SetValue handler
			// assigns it.
			SetValue(transform.parent.name, _internalValue);
			Destroy(trnfCalculatorPopup.gameObject);
		});

		for (int i = 0; i < 10; i++)
		{
			// A per-iteration copy, so each button sends its own digit instead of the loop's final
			// value.
			int number = i;
			trnfNumberList.Find("Button" + i).GetComponent<Button>().onClick.AddListener(() =>
			{
				OnClickNumber(number, calculatorBG.Find("ImageQuantity/Text").GetComponent<Text>());
			});

		}
	}
}
