// Stands in for the PDF library's entry point and its common types (namespaces pdftron and
// pdftron.Common): PDFNet.Initialize, PDFNetException and Matrix2D.
using System;

namespace pdftron
{
	public static class PDFNet
	{
		/// <summary>Nothing to set up: documents are read and written by this assembly alone.</summary>
		public static void Initialize() { }
	}
}

namespace pdftron.Common
{
	public class PDFNetException : Exception
	{
		public PDFNetException(string message) : base(message) { }
		public PDFNetException(string message, Exception inner) : base(message, inner) { }
	}

	/// <summary>The matrix [a b 0; c d 0; h v 1] of PDF space: x' = a*x + c*y + h, y' = b*x + d*y + v.</summary>
	public class Matrix2D
	{
		public double m_a, m_b, m_c, m_d, m_h, m_v;

		public Matrix2D() : this(1, 0, 0, 1, 0, 0) { }
		public Matrix2D(double a, double b, double c, double d, double h, double v)
		{
			m_a = a; m_b = b; m_c = c; m_d = d; m_h = h; m_v = v;
		}

		internal bool IsIdentity()
		{
			return m_a == 1 && m_b == 0 && m_c == 0 && m_d == 1 && m_h == 0 && m_v == 0;
		}

		/// <summary>This matrix, then m: what a cm of this matrix makes of the current matrix m.</summary>
		internal Matrix2D Times(Matrix2D m)
		{
			return new Matrix2D(m_a * m.m_a + m_b * m.m_c, m_a * m.m_b + m_b * m.m_d,
				m_c * m.m_a + m_d * m.m_c, m_c * m.m_b + m_d * m.m_d,
				m_h * m.m_a + m_v * m.m_c + m.m_h, m_h * m.m_b + m_v * m.m_d + m.m_v);
		}

		internal void Mult(ref double x, ref double y)
		{
			double x0 = x, y0 = y;
			x = m_a * x0 + m_c * y0 + m_h;
			y = m_b * x0 + m_d * y0 + m_v;
		}

		internal Matrix2D Copy() { return new Matrix2D(m_a, m_b, m_c, m_d, m_h, m_v); }
	}
}
