// The attributes by which a pet's battle power is weighed are the attributes themselves.
global using ECalculationAttr = Attribute;
