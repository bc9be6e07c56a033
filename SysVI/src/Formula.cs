/*
 * Evaluates a formula by recursive descent, computing values as it parses instead of building a
 * tree. Eval creates an instance holding the text, the read position i, the current peak and all
 * peaks. Expr, Term, Power, Unary and Primary give the precedence from loosest to tightest. Any
 * exception, or text left over after the top-level expression, turns into NaN.
 */
using System;
using System.Globalization;

namespace SysVI
{
	/// <summary>
	/// Custom calculation (CusCalcu) formulas, evaluated per peak. Numbers, + - * / ^, brackets,
	/// the functions sqrt ln log exp abs, the current peak's items (area, height, sqArea, amount,
	/// RT, width, halfWidth, s_n) and [name] (the amount of the peak of that name) or
	/// [name].item. An empty or wrong formula gives NaN.
	/// </summary>
	public class Formula
	{
		/// <summary>
		/// f is the text, i the read position shared by all parse methods, pk the current peak and
		/// all the peaks searched by [name].
		/// </summary>
		string f; int i; Peak pk; Peak[] all;

		public static float Eval(string formula, Peak peak, Peak[] peaks)
		{
			if (string.IsNullOrEmpty(formula) || formula.Trim() == "") return float.NaN;
			try
			{
				Formula p = new Formula { f = formula, pk = peak, all = peaks };
				double v = p.Expr();
				p.Ws();
				// Leftover input such as "area 2" makes the whole formula NaN.
				return p.i < p.f.Length ? float.NaN : (float)v;
			}
			catch (Exception) { return float.NaN; }
		}

		void Ws() { while (i < f.Length && char.IsWhiteSpace(f[i])) i++; }
		bool Eat(char c) { Ws(); if (i < f.Length && f[i] == c) { i++; return true; } return false; }

		double Expr()
		{
			double v = Term();
			for (; ; )
			{
				if (Eat('+')) v += Term();
				else if (Eat('-')) v -= Term();
				else return v;
			}
		}

		double Term()
		{
			double v = Power();
			for (; ; )
			{
				if (Eat('*')) v *= Power();
				else if (Eat('/')) v /= Power();
				else return v;
			}
		}

		double Power()
		{
			double v = Unary();
			// Right-associative: 2^3^2 is 2^9 = 512. Unary is parsed first, so -2^2 is (-2)^2 = 4.
			return Eat('^') ? Math.Pow(v, Power()) : v;
		}

		double Unary()
		{
			if (Eat('-')) return -Unary();
			if (Eat('+')) return Unary();
			return Primary();
		}

		double Primary()
		{
			Ws();
			if (Eat('(')) { double v = Expr(); if (!Eat(')')) throw new FormatException(); return v; }
			if (Eat('['))
			{
				// A missing ']' makes IndexOf return -1; Substring then throws and the formula
				// gives NaN.
				int e = f.IndexOf(']', i);
				string name = f.Substring(i, e - i);
				i = e + 1;
				// The first peak whose name matches exactly is used. An unknown name yields NaN,
				// but the .item after it is still parsed.
				Peak p = Array.Find(all, q => q.name == name);
				string item = "amount";
				if (Eat('.')) item = Ident();
				return p == null ? double.NaN : Item(p, item);
			}
			if (i < f.Length && (char.IsDigit(f[i]) || f[i] == '.'))
			{
				int s = i;
				// A sign is accepted only straight after e or E, so "1e-3" is one number while
				// "1-3" stops at the minus.
				while (i < f.Length && (char.IsDigit(f[i]) || f[i] == '.' || f[i] == 'e' || f[i] == 'E'
					|| ((f[i] == '-' || f[i] == '+') && (f[i - 1] == 'e' || f[i - 1] == 'E')))) i++;
				// Invariant culture, so '.' is always the decimal point.
				return double.Parse(f.Substring(s, i - s), CultureInfo.InvariantCulture);
			}
			// An identifier followed by '(' is a function; otherwise it names an item of the
			// current peak.
			string id = Ident().ToLower();
			if (Eat('('))
			{
				double a = Expr();
				if (!Eat(')')) throw new FormatException();
				switch (id)
				{
					case "sqrt": return Math.Sqrt(a);
					case "ln": return Math.Log(a);
					case "log": return Math.Log10(a);
					case "exp": return Math.Exp(a);
					case "abs": return Math.Abs(a);
				}
				throw new FormatException();
			}
			return Item(pk, id);
		}

		string Ident()
		{
			Ws();
			int s = i;
			while (i < f.Length && (char.IsLetterOrDigit(f[i]) || f[i] == '_')) i++;
			if (s == i) throw new FormatException();
			return f.Substring(s, i - s);
		}

		/// <summary>
		/// Item names are case-insensitive; an unknown name throws, so the formula becomes NaN.
		/// </summary>
		static double Item(Peak p, string item)
		{
			switch (item.ToLower())
			{
				case "area": return p.area;
				case "height": return p.height;
				case "sqarea": return p.sqArea;
				case "amount": return p.amount;
				case "rt": case "pkrt": return p.pkRT;
				case "width": return p.width;
				case "halfwidth": case "wo5": return p.WO5;
				case "s_n": return p.s_n;
			}
			throw new FormatException();
		}
	}
}
